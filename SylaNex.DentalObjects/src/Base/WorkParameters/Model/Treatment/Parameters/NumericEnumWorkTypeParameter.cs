/*
 * Holds one work type's choice among the discrete numeric values of a NumericParameterEnumerative.
 * A null _value means "use the definition's default", and a null _values means "use the
 * definition's value list". Value and Values fall back to the definition, while SpecificValue and
 * the Underlying* members give the raw override or the raw definition data. Equality and hashing
 * go by ShortName, read through Parameter.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using System.Linq;
using log4net;

namespace SylaNex.Base.WorkParameters.Model.Treatment.Parameters
{
    [Serializable]
    public class NumericEnumWorkTypeParameter : NumericWorkTypeParameterBase<NumericParameterEnumerative, DoubleEnumValue, DoubleEnumValue>
    {
        [NonSerialized]
        private static Color color = Colors.Red;
        /// <summary>
        /// Null means the definition's DefaultValueObject applies.
        /// </summary>
        internal DoubleEnumValue _value;

        public override DoubleEnumValue Value
        {
            get
            {
                return _value ?? Parameter.DefaultValueObject;
            }
            set
            {
                // Assigning the definition's own default object clears the override instead of
                // storing it.
                _value = (value == Parameter.DefaultValueObject) ? null : value;
            }
        }

        /// <summary>
        /// Raw access: no fallback on get, and no default collapsing on set.
        /// </summary>
        public override DoubleEnumValue SpecificValue
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
            }
        }

        private IList<DoubleEnumValue> _values;

        public virtual IList<DoubleEnumValue> Values
        {
            get
            {
                // When there is no override and no Parameter, each read returns a new empty list,
                // so items added to it are lost.
                return _values ?? ((Parameter != null)
                    ? Parameter.Values : new List<DoubleEnumValue>());
            }
            set
            {
                _values = value;
            }
        }

        public virtual bool AreValuesOverridden
        {
            get
            {
                return (_values != null);
            }
        }

        public virtual IList<DoubleEnumValue> UnderlyingValues
        {
            get
            {
                return (Parameter == null) ? new List<DoubleEnumValue>() :
                    Parameter.Values;
            }
        }

        public virtual DoubleEnumValue UnderlyingDefaultValue
        {
            get
            {
                return (Parameter == null) ? null :
                    Parameter.DefaultValueObject;
            }
        }

        /// <summary>
        /// The match uses exact double equality, so 0.1 matches only an entry whose Value is
        /// exactly 0.1. With no match the result is null.
        /// </summary>
        public DoubleEnumValue FromDouble(double d)
        {
            if (Values != null)
                return Values.FirstOrDefault(v => d == v.Value);
            return null;
        }

        public override bool Equals(object obj)
        {
            NumericEnumWorkTypeParameter param = obj as NumericEnumWorkTypeParameter;
            if (param == null)
                return false;
            if ((object)this == obj)
                return true;
            // ShortName is read through Parameter, so both objects need a Parameter set.
            if (ShortName.Equals(param.ShortName))
                return true;
            return false;
        }

        public override int GetHashCode()
        {
            return this.ShortName.GetHashCode();
        }

        public virtual bool IsOverriddenDefaultValue()
        {
            return (_value != null);
        }

		/// <summary>
		/// The out order is r, b, g. The result is white (255, 255, 255) and false when the default
		/// is not overridden; otherwise it is the static red color and true.
		/// </summary>
		public virtual bool ColorForDefaultValue(out int r, out int b, out int g) {
			r = g = b = 255;
			if (IsOverriddenDefaultValue()) {
				r = color.R;
				b = color.B;
				g = color.G;
				return true;
			}
			return false;
		}
	}
}
