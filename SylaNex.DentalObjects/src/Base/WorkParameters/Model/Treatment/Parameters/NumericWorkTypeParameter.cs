/*
 * Holds one work type's overrides of a ranged numeric definition: value, min, max and step. Each
 * override is nullable, and null means the definition's own figure applies. The public setters
 * store null when the new figure equals the definition's, while the Specific* properties read and
 * write the raw overrides. IsSpecificValue reports which fields are overridden, and ColorForField
 * turns that into a highlight color.
 */
using System;
using log4net;
using System.Windows.Media;
using SylaNex.Base.WorkParameters.Model.Materials;

namespace SylaNex.Base.WorkParameters.Model.Treatment.Parameters
{
    [Serializable]
    public class NumericWorkTypeParameter : NumericWorkTypeParameterBase<NumericParameterRanged, double, double?>
    {
        internal double? _minValue;
        internal double? _maxValue;
        internal double? _stepSizeValue;
        internal double? _value;

        /// <summary>
        /// With a definition minimum of 0.1, setting 0.1 clears the override and setting 0.2 stores
        /// it. A cleared override then follows any later change to the definition.
        /// </summary>
        public virtual double MinValue
        {
            get
            {
                if (!_minValue.HasValue)
                    return Parameter.MinValue;
                return _minValue.Value;
            }
            set
            {
                if (value == Parameter.MinValue)
                {
                    _minValue = null;
                    return;
                }
                _minValue = value;
            }
        }

        public virtual double MaxValue
        {
            get
            {
                if (!_maxValue.HasValue)
                    return Parameter.MaxValue;
                return _maxValue.Value;
            }
            set
            {
                if (value == Parameter.MaxValue)
                {
                    _maxValue = null;
                    return;
                }
                _maxValue = value;
            }
        }

        public virtual double StepSize
        {
            get
            {
                if (!_stepSizeValue.HasValue)
                    return Parameter.StepSize;
                return _stepSizeValue.Value;
            }
            set
            {
                if (value == Parameter.StepSize)
                {
                    _stepSizeValue = null;
                    return;
                }
                _stepSizeValue = value;
            }
        }

        public string Unit
        {
            get { return Parameter.Unit; }
        }

        public override double Value
        {
            get
            {
                if (!_value.HasValue)
                    return this.Parameter.DefaultValue;
                return _value.Value;
            }
            set
            {
                // new double?() is null, so assigning the definition's default removes the
                // override.
                this._value = value != Parameter.DefaultValue ? value : new double?();
            }
        }

        /// <summary>
        /// Fields that are not handled count as not specific.
        /// </summary>
        public virtual bool IsSpecificValue(Field field)
        {
            switch (field)
            {
                case Field.MaxValue:
                    return _maxValue.HasValue;
                case Field.MinValue:
                    return _minValue.HasValue;
                case Field.StepSize:
                    return _stepSizeValue.HasValue;
                case Field.Value:
                    return _value.HasValue;
            }
            return false;
        }

        /// <summary>
        /// Unlike Value, this stores even a figure equal to the default, and IsSpecificValue then
        /// reports it as specific.
        /// </summary>
        public override double? SpecificValue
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

        public virtual double? SpecificMinValue
        {
            get
            {
                return _minValue;
            }
            set
            {
                _minValue = value;
            }
        }

        public virtual double? SpecificMaxValue
        {
            get
            {
                return _maxValue;
            }
            set
            {
                _maxValue = value;
            }
        }

        public virtual double? SpecificStepSize
        {
            get
            {
                return _stepSizeValue;
            }
            set
            {
                _stepSizeValue = value;
            }
        }

        public virtual Color ColorForField(Field field)
        {
            if (IsSpecificValue(field))
            {
                // The color comes from the helper's table entry for this exact type.
                return NumericParameterHelper.GetColorWPF(typeof(NumericWorkTypeParameter));
            }
            return Colors.White;
        }
		/// <summary>
		/// The out order is r, b, g. The result is white and false when the field is not
		/// overridden.
		/// </summary>
		public virtual bool ColorForField(Field field, out int r, out int b, out int g) {
			r = g = b = 255;
			if (IsSpecificValue(field)) {
				var c = NumericParameterHelper.GetColorWPF(typeof(NumericWorkTypeParameter));
				r = c.R;
				b = c.B;
				g = c.G;
				return true;
			}
			return false;
		}

        public override bool Equals(object obj)
        {
            NumericWorkTypeParameter param = obj as NumericWorkTypeParameter;
            if (param == null)
                return false;
            if ((object)this == obj)
                return true;
            // Identity goes by ShortName, read through Parameter, matching GetHashCode.
            if (ShortName.Equals(param.ShortName))
                return true;
            return false;
        }

        public override int GetHashCode()
        {
            return this.ShortName.GetHashCode();
        }

        public override string ToString()
        {
            // For example "Depth, 0.5, (min 0.1, max 1)", where each figure has its fallbacks
            // applied.
            return string.Format("{0}, {1}, (min {2}, max {3})", new object[] { ShortName, Value, MinValue, MaxValue });
        }
    }
}
