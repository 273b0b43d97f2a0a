/*
 * A textual treatment parameter identified only by ShortName, with a list of allowed values and
 * default values for single and both jaws. Equality and hash code use ShortName alone. Description
 * and tooltip text come from translation keys built from ShortName: ShortName + ".Parameter", and
 * that plus ".ToolTip" for the tooltip.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using DentalConfig;
using SylaNex.DentalObjects.Model;

namespace SylaNex.Base.WorkParameters.Model.Treatment
{
    /// <summary>
    /// A text parameter with assigned separate text values in form of textValues.
    /// </summary>
    public class TextualTreatmentParameter
	{
		/// <summary>
		/// Both readonly fields are skipped by binary serialization and are assigned only in the
		/// constructor.
		/// </summary>
		[NonSerialized]
        public readonly TranslatableProperty<TextualTreatmentParameter> TranslatableDescription;
		[NonSerialized]
		public readonly TranslatableProperty<TextualTreatmentParameter> TranslatableToolTip;

        public TextualTreatmentParameter()
        {
            // For "Drill" the description key is "Drill.Parameter" and the tooltip key
            // "Drill.Parameter.ToolTip". The tooltip passes null where the description passes
            // ShortName, and HasToolTip tests ToolTip against null.
            TranslatableDescription = new TranslatableProperty<TextualTreatmentParameter>(this, x => TranslateKey(x.ShortName),
				x => x.ShortName);
			TranslatableToolTip = new TranslatableProperty<TextualTreatmentParameter>(this, x => TranslateToolTipKey(x.ShortName),
				x => null);
        }

        /// <summary>
        /// A single static value shared by all parameters. Its Parameter is unset, so by the value
        /// class's Equals it only equals values with no Parameter and this ShortName.
        /// </summary>
        public static readonly TextualTreatmentParameterValue NO_DEFAULT_VALUE = new TextualTreatmentParameterValue() { ShortName = "NO_DEFAULT_VALUE" };

		/// <summary>
		/// The parameter name
		/// </summary>
        [XmlElement("ShortName")]
        public string ShortName
        {
            get;set;
        }

        public virtual string Description
        {
            get { return TranslatableDescription.Value; }
        }

        public virtual string ToolTip
		{
			get { return TranslatableToolTip.Value; }
		}

		/// <summary>
		/// true if there's a tooltip defined for this parameter
		/// </summary>
		public virtual bool HasToolTip
		{
			get { return ToolTip != null; }
		}

        public static string TranslateKey(string shortName)
        {
            return shortName + ".Parameter";
        }

		public static string TranslateToolTipKey(string fullName)
		{
			return TranslateKey(fullName) + ".ToolTip";
		}

        /// <summary>
        /// outputValue starts as shortName, so the short name itself comes back when TryTranslate
        /// leaves it unassigned.
        /// </summary>
        public static string Translate(string shortName)
        {
            var translateKey = TranslateKey(shortName);
            var outputValue = shortName;

            ConfigBase.Translation.TryTranslate(translateKey, ref outputValue);
            return outputValue;
        }

		/// <summary>
		/// Starts from null, so null is returned when TryTranslate leaves it unassigned.
		/// </summary>
		public static string TranslateToolTip(string shortName)
		{
			var translateKey = TranslateToolTipKey(shortName);
			string toolTip = null;

			ConfigBase.Translation.TryTranslate(translateKey, ref toolTip);
			return toolTip;
		}

        /// <summary>
        /// All possible values for this parameter
        /// </summary>
        public virtual IList<TextualTreatmentParameterValue> ParameterValueList { get; set; }


        /// <summary>
        /// The value that the parameter should have by default if used for the first time
        /// </summary>
        public TextualTreatmentParameterValue DefaultValue
        {
            get;
            set;
        }


        public TextualTreatmentParameterValue DefaultValueOnBothJaws
        {
            get;
            set;
        }

        /// <summary>
        /// Two parameters with the same ShortName are equal even if their value lists or defaults
        /// differ, and two with null ShortName are equal too.
        /// </summary>
        public override bool Equals(object obj)
        {
            var t = obj as TextualTreatmentParameter;
            if (t == null)
            {
                return false;
            }

            return ShortName == t.ShortName;
        }

        /// <summary>
        /// Agrees with Equals: a null ShortName hashes to 0.
        /// </summary>
        public override int GetHashCode()
        {
            return ShortName != null ? ShortName.GetHashCode() : 0;
        }



        /// <summary>
        /// Returns the value whose short name equals <paramref name="keyword"/>
        /// </summary>
        /// <param name="keyword">The keyword.</param>
        public TextualTreatmentParameterValue GetValueByKeyword(string keyword)
        {
            // A parameter without a value list yields null rather than throwing. Otherwise the
            // first value whose ShortName equals keyword is returned, or null if none does.
            if (ParameterValueList == null)
            {
                return null;
            }

            return ParameterValueList.FirstOrDefault(b => b.ShortName == keyword);
        }
    }
}
