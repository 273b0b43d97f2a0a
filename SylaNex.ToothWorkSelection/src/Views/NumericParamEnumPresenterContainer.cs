/*
 * Bundles what a presenter needs for a numeric enum parameter: the parameter, a highlight color
 * resolver, the external-replacement setting and a default value. The constructor only assigns.
 * DefaultValue is nullable, so a container may carry no default.
 */
using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;

namespace SylaNex.ToothWorkSelection.Views
{
    internal class NumericParamEnumPresenterContainer
    {
        internal NumericEnumWorkTypeParameter Parameter { get; set; }
        internal AllowExternalReplacement ReplaceValues { get; set; }
        internal double? DefaultValue { get; set; }
        internal ParamValueHighlightColorResolver ColorResolver { get; set; }

        public NumericParamEnumPresenterContainer(NumericEnumWorkTypeParameter param, ParamValueHighlightColorResolver colorResolver, AllowExternalReplacement replaceValues, double? defaultValue)
        {
            ColorResolver = colorResolver;
            Parameter = param;
            ReplaceValues = replaceValues;
            DefaultValue = defaultValue;
        }
    }
}
