/*
 * Carries one parameter value change (ID, value, group name, active flag, path); only
 * ParameterPath can be reassigned after construction.
 */
#pragma warning disable
#nullable disable
namespace SylaNex.ToothWorkSelection.ViewModels
{
    public class ParamValueChanged
    {
        public ParamValueChanged(string parameterId, string value, string valueGroupName, bool isActive, string parameterPath = null)
        {
            ParameterID = parameterId;
            Value = value ?? "";
            ValueGroupName = valueGroupName;
            IsActive = isActive;
            // A null value becomes an empty string and a missing path falls back to the ID, e.g.
            // ("Shade", null, g, true) gives Value "" and path "Shade".
            ParameterPath = parameterPath ?? parameterId;
        }

        public string ParameterID { get; private set; }
        public string Value { get; private set; }
        public string ValueGroupName { get; private set; }
        public bool IsActive { get; private set; }
        public string ParameterPath { get; set; }
    }
}
