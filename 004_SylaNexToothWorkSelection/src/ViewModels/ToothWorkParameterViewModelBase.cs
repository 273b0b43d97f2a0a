using System.Windows;
using SylaNex.Base.WorkParameters;
using SylaNex.Base.WorkParameters.Model.Treatment;
using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;
using SylaNex.DentalObjects.Model.Treatment.MaterialGroups;
using SylaNex.DentalObjects.Model.Treatment.Parameters;
using SylaNex.DentalObjects.Model.Treatment.Parameters.Dependent;
using SylaNex.ConfigHelper;
using SylaNex.DentalObjects.Model;
using SylaNex.Log4Net;
using SylaNex.ToothWorkSelection.DataModel;
using SylaNex.ToothWorkSelection.Helpers;
using SylaNex.ToothWorkSelection.View;
using SylaNex.ToothWorkSelection.ViewModels.Factories;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using SylaNex.SharedDataModel.ListItemViewModel;
using SylaNex.ToothWorkSelection.WorkParameterCollisions;

namespace SylaNex.ToothWorkSelection.ViewModels
{
    /// <summary>
    /// Empty abstract base; a derived class can only call the protected constructor, and nothing
    /// else is inherited.
    /// </summary>
    public abstract class ToothWorkParameterViewModelBase
    {
        protected ToothWorkParameterViewModelBase()
        {

        }
    }
}
