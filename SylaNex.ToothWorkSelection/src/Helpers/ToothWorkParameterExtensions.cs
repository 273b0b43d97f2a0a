using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;
using SylaNex.DataAccess.Model.Treatment.Parameters;

namespace SylaNex.ToothWorkSelection.Helpers
{
    /// <summary>
    /// The advanced and hidden flags of a stored tooth-work parameter, taken from its definition;
    /// false while the definition is not loaded.
    /// </summary>
    internal static class ToothWorkParameterExtensions
    {
        public static bool IsAdvancedParameter<T>(this ToothWorkParameter<T> param) where T : AParameter
        {
            return param.TreatmentParameter != null && param.TreatmentParameter.AdvancedParameter;
        }

        public static bool IsHiddenFromUser<T>(this ToothWorkParameter<T> param) where T : AParameter
        {
            return param.TreatmentParameter != null && param.TreatmentParameter.HiddenFromUser;
        }
    }
}
