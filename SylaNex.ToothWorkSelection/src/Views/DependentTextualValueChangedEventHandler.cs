/*
 * Callback for a dependent textual parameter change, passing its base value and the new value as
 * text.
 */
using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;
using SylaNex.DentalObjects.Model.Treatment.Parameters.Dependent;

namespace SylaNex.ToothWorkSelection.Views
{
    public delegate void DependentTextualValueChangedEventHandler(DependentTextualParameter depParam, ParamTextValue baseValue, string newValueString);
}
