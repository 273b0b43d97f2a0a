/*
 * Carries a single text parameter value whose visibility changed, fixed at construction.
 */
#pragma warning disable
#nullable disable
namespace SylaNex.ToothWorkSelection.ViewModels
{
    internal class ParamValueVisibilityChanged
    {
        public ParamValueVisibilityChanged(AbstractTextParamValue paramValue)
        {
            ParamValue = paramValue;
        }

        public AbstractTextParamValue ParamValue { get; private set; }
    }
}
