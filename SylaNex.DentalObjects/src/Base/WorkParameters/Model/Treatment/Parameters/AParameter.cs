/*
 * Defines the shared base for parameter definitions. It holds a short name plus display flags, and
 * derives a translated description and tooltip from that name. Both go through
 * ConfigBase.Translation using keys built by appending suffixes to the short name. Subclasses add
 * typed values and override GetTextualValueOrNull to map a value id to a textual value.
 */
using System;
using System.Xml.Serialization;
using DentalConfig;

namespace SylaNex.Base.WorkParameters.Model.Treatment.Parameters
{
    [Serializable]
    public abstract class AParameter
    {
        protected AParameter()
        {
        }

        /// <summary>
        /// Each instance gets its own fresh object, so Key differs between two instances even when
        /// a subclass's Equals treats them as equal by ShortName.
        /// </summary>
        public readonly object Key = new object();
        public string ShortName { get; set; }

        public virtual string Description
        {
            get { return Translate(ShortName); }
        }

        public virtual string ToolTip
        {
            get
            {
                return TranslateToolTip(ShortName);
            }
        }

        /// <summary>
        /// For a short name "Depth", the key is "Depth.Parameter".
        /// </summary>
        public static string TranslateKey(string shortName)
        {
            return shortName + ".Parameter";
        }

        /// <summary>
        /// For "Depth", the key is "Depth.Parameter.ToolTip".
        /// </summary>
        public static string TranslateToolTipKey(string fullName)
        {
            return TranslateKey(fullName) + ".ToolTip";
        }

        public static string Translate(string shortName)
        {
            String key = TranslateKey(shortName);

            // Seeding with the short name gives TryTranslate a fallback value to hand back.
            String description = shortName;
            ConfigBase.Translation.TryTranslate(key, ref description);

            return description;
        }

        public static string TranslateToolTip(string shortName)
        {
            String key = TranslateToolTipKey(shortName);

            // Seeded with null, so HasToolTip can tell whether any tooltip text came back.
            String description = null;
            ConfigBase.Translation.TryTranslate(key, ref description);

            return description;
        }

        public bool HiddenFromUser { get; set; }
        public bool AdvancedParameter { get; set; }
        public bool ExcludeInMultiDieMode { get; set; }
        /// <summary>
        /// Each read runs a fresh translation lookup through ToolTip.
        /// </summary>
        public bool HasToolTip => ToolTip != null;

        /// <summary>
        /// The base version has no values and always answers null.
        /// </summary>
        public virtual ParamTextValue GetTextualValueOrNull(string valueId)
        {
            return null;
        }
    }
}
