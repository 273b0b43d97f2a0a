/*
 * Handler signature for numeric parameter edits, carrying the short name, new value and old value.
 */
namespace SylaNex.ToothWorkSelection.Views
{
    using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;

    public delegate void NumericValueChangedEventHandler(string numParamShortName, double newValue, double oldValue);
}
