/*
 * This is an empty abstract base for tooth-work parameter view models. Its constructor is
 * protected and does nothing, so only derived classes create instances.
 */
using System.Windows;
using SylaNex.Base.WorkParameters;
using SylaNex.Base.WorkParameters.Model.Treatment;
using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;
using SylaNex.DentalObjects.Model.Treatment.Parameters;
using SylaNex.DentalObjects.Model.Treatment.Parameters.Dependent;
using SylaNex.DentalObjects.Model;
using SylaNex.ToothWorkSelection.Helpers;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;

namespace SylaNex.ToothWorkSelection.ViewModels
{
    public abstract class ToothWorkParameterViewModelBase
    {
        protected ToothWorkParameterViewModelBase()
        {

        }
    }
}
