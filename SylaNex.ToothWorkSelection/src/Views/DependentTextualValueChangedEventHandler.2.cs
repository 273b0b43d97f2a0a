/*
 * Handler signature for dependent textual parameter edits, passing the parameter, its base value
 * and the new text.
 */
namespace SylaNex.ToothWorkSelection.Views
{
    using Base.WorkParameters.Model.Treatment.Parameters;
    using DentalObjects.Model.Treatment.Parameters.Dependent;

    public delegate void DependentTextualValueChangedEventHandler(DependentTextualParameter depParam, ParamTextValue baseValue, string newValueString);
}
