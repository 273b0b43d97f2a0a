/*
 * Callback for a numeric parameter change, giving both the new and old values.
 */
namespace SylaNex.ToothWorkSelection.Views
{
    public delegate void NumericValueChangedEventHandler(string numParamShortName, double newValue, double oldValue);
}
