/*
 * Bundles what a presenter needs for a numeric parameter: the parameter, a highlight color
 * resolver, the external-replacement setting and a default value. The constructor only assigns.
 * DefaultValue is nullable, so a container may carry no default.
 */
using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;

namespace SylaNex.ToothWorkSelection.Views
{
    internal class NumericParamPresenterContainer
    {
        internal NumericWorkTypeParameter Parameter { get; set; }
        internal ParamValueHighlightColorResolver ColorResolver { get; set; }
        internal AllowExternalReplacement ReplaceValues { get; set; }
        internal double? DefaultValue { get; set; }

        public NumericParamPresenterContainer(NumericWorkTypeParameter param, ParamValueHighlightColorResolver colorResolver, AllowExternalReplacement replaceValues, double? defaultValue)
        {
            Parameter = param;
            ColorResolver = colorResolver;
            ReplaceValues = replaceValues;
            DefaultValue = defaultValue;
        }
    }
}
