/*
 * Turns parameters, their options and arbitrary objects into display text through
 * ITranslator.TranslateOrNull. Each Translate overload builds a lookup key from the object's
 * names, tries the translator and, on a miss, falls back to a name taken from the object instead
 * of returning null. Each TranslateToolTip overload builds the same kind of key with a '.ToolTip'
 * suffix and returns the raw lookup result, so a missing tooltip comes back as null for the caller
 * to handle.
 */
using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;
using SylaNex.DentalObjects.Model.Treatment.Parameters.Dependent;
using SylaNex.DentalObjects.Utils;


namespace SylaNex.DentalObjects.Model
{
    /// Contains the method accesed from <see cref="ITranslator"/>.
    /// 
    /// The extension methods of the parameter created in the parameter-files are by <see cref="ExtensionAttribute"/> linked to the interface
    /// <see cref="ITranslator"/> and so are available in the application.
    public static class TranslatorExtensions
    {
        #region Translate

        /// <summary>
        /// Looks up the key that AParameter.TranslateKey builds from ShortName; with no entry, the
        /// raw ShortName is shown.
        /// </summary>
        public static string Translate(this ITranslator translator, AParameter parameter)
        {
            string translateKey = AParameter.TranslateKey(parameter.ShortName);
            return translator.TranslateOrNull(translateKey) ?? parameter.ShortName;
        }

        /// <summary>
        /// The key comes from TranslationString, but the fallback is ShortName, so an untranslated
        /// parameter shows its short name rather than its translation path.
        /// </summary>
        public static string Translate(this ITranslator translator, DependentTextualParameter parameter)
        {
            string translateKey = DependentTextualParameter.TranslateKey(parameter.TranslationString);
            return translator.TranslateOrNull(translateKey) ?? parameter.ShortName;
        }

        public static string Translate(this ITranslator translator, ParamTextValue option)
        {
            // Option keys are scoped by their parameter, e.g. parameter 'A' with option 'x' gives
            // 'A.Value.x'; an option with no parameter is looked up by its bare ShortName.
            string translateKey = option.Parameter != null
                ? option.Parameter.ShortName + ".Value." + option.ShortName
                : option.ShortName;
            return translator.TranslateOrNull(translateKey) ?? option.ShortName;
        }

        public static string Translate(this ITranslator translator, DependentParamTextValue option)
        {
            string translateKey = DependentParamTextValue.TranslateKey(option.TranslationString);

            string translated = translator.TranslateOrNull(translateKey);

            // On a miss, debug mode shows the lookup key itself so unresolved entries stand out;
            // otherwise the Keyword is shown or, if it is null, the ShortName.
            if (translated == null)
            {
                if (CommandLineOptions.DebugDependentParamName)
                {
                    // Use the translation String
                    translated = translateKey;
                }
                else
                {
                    // Use the original name translation outweighs it to the original name for legacy reasons.
                    // The original name is better directly output.
                    translated = option.Keyword ?? option.ShortName;
                }
            }

            return translated;
        }

        // Translate the Double values
        // Translation auf die yellow - orange - red orientierten Parameter
        public static string Translate(this ITranslator translator, DoubleEnumValue option)
        {
            // With no parameter, the keys below are built under the prefix 'Undefined'.
            string parameterName = option.Param != null ? option.Param.ShortName : "Undefined";

            string translated;
            // Options without a keyword are resolved by Value in three steps: the parameter-scoped
            // key (e.g. Value 2 under 'A' gives 'A.Value.2'), then the bare value string, then
            // that string untranslated.
            if (string.IsNullOrWhiteSpace(option.Keyword))
            {
                translated = translator.TranslateOrNull(string.Format("{0}.Value.{1}", parameterName, option.Value));

                if (translated == null)
                {
                    translated = translator.TranslateOrNull(option.Value.ToString());

                    if (translated == null)
                    {
                        translated = option.Value.ToString();
                    }
                }

                return translated;
            }

            // With a keyword the chain is the scoped 'A.Keyword.k', then the bare keyword, then
            // the keyword itself; since the keyword is not blank here, the result is never null.
            translated = translator.TranslateOrNull(string.Format("{0}.Keyword.{1}", parameterName, option.Keyword)) ??
                         // Translation auf Parameter ohne Angabe des Index
                         translator.TranslateOrNull(option.Keyword) ?? option.Keyword;

            return translated;
        }

        // Für ooption und HaftungKategorieDepParem benoetigt
        public static string Translate(this ITranslator translator, object obj)
        {
            // The object's ToString output serves as both key and fallback; a null obj throws
            // NullReferenceException.
            string value = obj.ToString();
            return translator.TranslateOrNull(value) ?? value;
        }

        #endregion Translate

        #region ToolTip

        /// <summary>
        /// Unlike Translate, tooltip lookups have no fallback and return null when no entry exists.
        /// </summary>
        public static string TranslateToolTip(this ITranslator translator, AParameter parameter)
        {
            string translateKey = AParameter.TranslateToolTipKey(parameter.ShortName);
            return translator.TranslateOrNull(translateKey);
        }


        public static string TranslateToolTip(this ITranslator translator, DependentTextualParameter parameter)
        {
            string translateKey = DependentTextualParameter.TranslateToolTipKey(parameter.TranslationString);
            return translator.TranslateOrNull(translateKey);
        }

        public static string TranslateToolTip(this ITranslator translator, ParamTextValue option)
        {
            string translateKey = option.Parameter != null
                ? option.Parameter.ShortName + ".Value." + option.ShortName
                : option.ShortName;
            // The key matches the option's Translate overload with '.ToolTip' appended, e.g.
            // 'A.Value.x.ToolTip'.
            translateKey += ".ToolTip";
            return translator.TranslateOrNull(translateKey);
        }

        public static string TranslateToolTip(this ITranslator translator, DependentParamTextValue option)
        {
            string translateKey = DependentParamTextValue.TranslateToolTipKey(option.TranslationString);

            return translator.TranslateOrNull(translateKey);
        }

        public static string TranslateToolTip(this ITranslator translator, DoubleEnumValue option)
        {
            string parameterName = option.Param != null ? option.Param.ShortName : "Undefined";

            // Translation auf die yellow - red - orange orientierten Parameter
            string translated;
            // Follows the DoubleEnumValue Translate lookup with '.ToolTip' added to each key, but
            // stops after the second attempt, so it can return null.
            if (string.IsNullOrWhiteSpace(option.Keyword))
            {
                translated =
                    translator.TranslateOrNull(string.Format("{0}.Value.{1}.ToolTip", parameterName, option.Value));

                if (translated == null)
                {
                    return translator.TranslateOrNull(option.Value + ".ToolTip");
                }

                return translated;
            }

            translated =
                translator.TranslateOrNull(string.Format("{0}.Keyword.{1}.ToolTip", parameterName, option.Keyword)) ??
                translator.TranslateOrNull(option.Keyword + ".ToolTip");

            return translated;
        }

        // Für ooption und HaftungKategorieDepParem benoetigt
        public static string TranslateToolTip(this ITranslator translator, object obj)
        {
            string value = obj.ToString();
            // Appends '.ToolTip' to the object's string form and returns null when no entry
            // exists.
            return translator.TranslateOrNull(value + ".ToolTip");
        }

        #endregion ToolTip
    }
}
