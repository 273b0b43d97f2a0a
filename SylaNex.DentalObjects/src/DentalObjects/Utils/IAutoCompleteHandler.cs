using System.Collections.Generic;

using SylaNex.DataAccess.Model.Treatment;
using SylaNex.Base.WorkParameters.DAO;
using SylaNex.Base.WorkParameters.Model.Materials;

namespace SylaNex.DentalObjects.Utils
{
    /// <summary>
    /// AutoCompleteHandlers are applied when the user manually adds a new construction element in DentalObjects.
    /// They observe the collection of existing construction elements and add new construction elements as appropriate.
    /// </summary>
    public interface IAutoCompleteHandler
    {
        /// <summary>
        /// CanHandle and Handle both take the ToothWork being added. Handle also gets the
        /// container, a DAO, a WPF parent window and a factory that builds a ToothWork from a
        /// string and a WorkDefinition.
        /// </summary>
        bool CanHandle(ToothWork tw);

        void Handle(
            IToothWorkContainer _workingCopy,
            ToothWork tw, 
            List<ToothWork> teeth2SetInView, 
            IWorkTypeDAO dao, 
            System.Windows.Window parentWindow,
            System.Func<string, WorkDefinition, ToothWork> CreateToothWorkFromWorkDefinition);
    }
}
