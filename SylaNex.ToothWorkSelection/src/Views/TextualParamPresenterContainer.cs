/*
 * Bundles what a presenter needs for a textual parameter: the parameter, a color resolver, the
 * replacement setting and a default text value. It also holds default values for dependent
 * parameters, keyed by string, and a flag about dependent defaults that are not found. The
 * constructors chain down to the six-argument one, which only assigns.
 */
using System.Collections.Generic;
using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;

namespace SylaNex.ToothWorkSelection.Views
{
    internal class TextualParamPresenterContainer
    {
        internal TextualWorkTypeParameter Parameter { get; set; }
        internal ParamValueHighlightColorResolver ColorResolver { get; set; }
        internal AllowExternalReplacement ReplaceValues { get; set; }
        internal ParamTextValue DefaultValue { get; set; }
        internal IDictionary<string, string> DependentParamDefaultValues { get; set; }
        internal bool IgnoreNotFoundDepParamDefaultValues { get; set; }

        /// <summary>
        /// Supplies a fresh empty dictionary per container, so containers never share one map and
        /// the map is non-null.
        /// </summary>
        public TextualParamPresenterContainer(TextualWorkTypeParameter param, ParamValueHighlightColorResolver colorResolver, AllowExternalReplacement replaceValues, ParamTextValue defaultValue)
            : this(param, colorResolver, replaceValues, defaultValue, new Dictionary<string, string>())
        {
        }

        /// <summary>
        /// Leaves IgnoreNotFoundDepParamDefaultValues false; only the full constructor can set it
        /// true.
        /// </summary>
        public TextualParamPresenterContainer(TextualWorkTypeParameter param, ParamValueHighlightColorResolver colorResolver, AllowExternalReplacement replaceValues, ParamTextValue defaultValue, IDictionary<string, string> depParamDefaultValues)
            : this(param, colorResolver, replaceValues, defaultValue, depParamDefaultValues, false)
        {
        }

        public TextualParamPresenterContainer(TextualWorkTypeParameter param, ParamValueHighlightColorResolver colorResolver, AllowExternalReplacement replaceValues, ParamTextValue defaultValue, IDictionary<string, string> depParamDefaultValues, bool ignoreNotFoundDepParamDefValues)
        {
            Parameter = param;
            ColorResolver = colorResolver;
            ReplaceValues = replaceValues;
            DefaultValue = defaultValue;
            // The reference is stored, not copied, so later changes the caller makes to this
            // dictionary show through, and a null argument stays null.
            DependentParamDefaultValues = depParamDefaultValues;
            IgnoreNotFoundDepParamDefaultValues = ignoreNotFoundDepParamDefValues;
        }
    }
}
