/*
 * Callback contract for value changes of four parameter kinds. Textual and numeric-enum changes
 * pass the parameter and option objects, while dependent and numeric changes pass a string key
 * (unique id or short name).
 */
using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;

namespace SylaNex.ToothWorkSelection.ViewModels
{
    public interface IParamValueListener
    {
        void OnTextualValueChanged(TextualParameter textParam, ParamTextValue newValue);
        void OnDependentValueChanged(string depParamUniqueId, string newValueString);
        void OnNumericValueChanged(string numParamShortName, double newValue);
        void OnNumericEnumValueChanged(NumericParameterEnumerative param, ParameterValueOption<double> newValue);
    }
}
