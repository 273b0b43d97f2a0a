/*
 * Defines the numeric parameter definitions. NumericParameter carries a default value and compares
 * by ShortName. NumericParameterEnumerative restricts values to a list of DoubleEnumValue entries
 * and keeps the default as one of those entries. NumericParameterRanged carries min, max, step and
 * unit. DoubleEnumValue entries find their display text through ConfigBase.Translation, using
 * their owning parameter's short name and their keyword or number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using DentalConfig;
using SylaNex.DentalObjects.Model.Treatment;
using SylaNex.DentalObjects.Model.Treatment.Parameters;
using SylaNex.DentalObjects.Model.Treatment.Parameters.Dependent;

namespace SylaNex.Base.WorkParameters.Model.Treatment.Parameters
{
    #region " Range in which the parameter value can be changed "
    [Serializable]
    public abstract class NumericParameter : Parameters.AParameter
    {
        protected NumericParameter()
        {
        }

        public virtual double DefaultValue { get; set; }

        /// <summary>
        /// Two definitions with the same ShortName are equal regardless of type or other settings,
        /// matching GetHashCode.
        /// </summary>
        public override bool Equals(object obj)
        {
            NumericParameter param = obj as NumericParameter;
            if (param == null)
                return false;
            if ((object)param == (object)this)
                return true;
            if (param.ShortName.Equals(ShortName))
                return true;
            return false;
        }

        public override int GetHashCode()
        {
            return this.ShortName.GetHashCode();
        }
    }

    [Serializable]
    public class NumericParameterEnumerative : NumericParameter
    {
        private IList<DoubleEnumValue> _values = new List<DoubleEnumValue>();
        private readonly IList<DependentTextualParameter> _dependentParameters = new List<DependentTextualParameter>();

        /// <summary>
        /// The getter needs DefaultValueObject set. The setter uses Single, so the value must
        /// appear exactly once in Values. With entries {0.5, 1.0}, setting 1.0 selects that entry,
        /// while setting 2.0 throws InvalidOperationException.
        /// </summary>
        public override double DefaultValue
        {
            get
            {
                return DefaultValueObject.Value;
            }
            set
            {
                DefaultValueObject = Values.Single(v => v.Value == value);
            }
        }

        public IList<DoubleEnumValue> Values
        {
            get { return _values; }
            set { _values = value; }
        }

        public DoubleEnumValue DefaultValueObject { get; set; }

        public IList<DependentTextualParameter> DependentParameters
        {
            get
            {
                return _dependentParameters;
            }
        }

        /// <summary>
        /// valueId is parsed with the current culture, and the matching entry's Keyword becomes the
        /// ShortName of a new ParamTextValue, with no Parameter set. Text that fails to parse or
        /// matches no entry falls through to the base, which gives null. Duplicate values make
        /// SingleOrDefault throw.
        /// </summary>
        public override ParamTextValue GetTextualValueOrNull(string valueId)
        {
            double currentValue;
            if (_values != null && double.TryParse(valueId, out currentValue))
            {
                var doubleEnumValue = _values.SingleOrDefault(x => x.Value == currentValue);
                if (doubleEnumValue != null)
                {
                    return new ParamTextValue(){ShortName = doubleEnumValue.Keyword};
                }
            }
            return base.GetTextualValueOrNull(valueId);
        }

        /// <summary>
        /// Unlike the DefaultValue setter, this takes the first match and tolerates duplicates or a
        /// missing value.
        /// </summary>
        public DoubleEnumValue FindByValue(double value)
        {
            if (Values == null) return null;
            return Values.FirstOrDefault(dev => dev.Value == value);
        }
    }

    /// <summary>
    /// One selectable number of an enumerative parameter, optionally labelled by a keyword.
    /// </summary>
    [Serializable]
    public class DoubleEnumValue
    {
        public double Value { get; set; }
        public string Keyword { get; set; }

        /// <summary>
        /// With parameter "Mode" and keyword "Fast", the key "Mode.Keyword.Fast" is tried first,
        /// then "Fast" alone. Without a keyword, value 0.5 tries "Mode.Value.0.5", then "0.5"; that
        /// text follows the current culture's number format. A missing Param puts "Undefined" in
        /// place of the parameter name.
        /// </summary>
        public string Description
        {
            get
            {
                String result = "";
                String paramName = (Param == null ? "Undefined" : Param.ShortName);

                if (!string.IsNullOrWhiteSpace(Keyword))
                {
                    result = Keyword;
                    string translationKey = string.Format("{0}.Keyword.{1}", paramName, Keyword);
                    if (ConfigBase.Translation.TryTranslate(translationKey, ref result))
                    {
                        return result;
                    }
                    else
                    {
                        ConfigBase.Translation.TryTranslate(Keyword, ref result);
                        return result;
                    }
                }
                else
                {
                    result = Value.ToString();
                    string translationKey = string.Format("{0}.Value.{1}", paramName, result);
                    if (ConfigBase.Translation.TryTranslate(translationKey, ref result))
                    {
                        return result;
                    }
                    else
                    {
                        ConfigBase.Translation.TryTranslate(result, ref result);
                        return result;
                    }
                }
            }
        }
        public NumericParameterEnumerative Param { get; set; }

        [field: NonSerialized]
        public ParameterValueMetadata Metadata { get; set; }

        /// <summary>
        /// Hash and equality use only Value, so entries with different keywords or owners but the
        /// same number are equal.
        /// </summary>
        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }
        public override bool Equals(object obj)
        {
            DoubleEnumValue o = obj as DoubleEnumValue;
            if (o == null)
                return false;
            return this == obj || this.Value == o.Value;
        }

        public override string ToString()
        {
            return string.Format("{0} - {1}", Value, Description);
        }
    }
    #endregion

    /// <summary>
    /// Holds the bounds and step only; nothing here checks DefaultValue against them.
    /// </summary>
    [Serializable]
    public class NumericParameterRanged : NumericParameter
    {
        public virtual double MinValue { get; set; }
        public virtual double MaxValue { get; set; }
        public virtual double StepSize { get; set; }
        public virtual string Unit { get; set; }
    }
}
