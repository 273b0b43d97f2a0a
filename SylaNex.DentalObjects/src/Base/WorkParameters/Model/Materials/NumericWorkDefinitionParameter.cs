/*
 * Overlays work-definition values for minimum, maximum, step size and current value on a ranged
 * numeric work-type parameter. Each field holds a nullable override, where null means read through
 * to the wrapped parameter. The plain setters store null whenever the new value equals the wrapped
 * one, while the Specific properties read and write the raw overrides without that comparison.
 * Field checks combine both levels. Colour queries return this type's marker colour for a local
 * override, defer to the work type for an inherited one, and otherwise give white.
 */
using DentalConfig;
using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;
using System;
using System.Windows.Media;

namespace SylaNex.Base.WorkParameters.Model.Materials
{
    [Serializable]
    public class NumericWorkDefinitionParameter : NumericWorkTypeParameter
    {
        public NumericWorkDefinitionParameter()
        {
        }
        /// <summary>
        /// WorkTypeParameter must be set before any value getter, plain setter or Parameter is
        /// used, since each dereferences it. The parameterless constructor leaves it null.
        /// </summary>
        public NumericWorkDefinitionParameter(NumericWorkTypeParameter wtParam)
        {
            this.WorkTypeParameter = wtParam;
        }
        internal NumericWorkTypeParameter WorkTypeParameter { get; set; }

        /// <summary>
        /// Internal, so other types in the assembly can read or copy the raw override directly.
        /// </summary>
        internal Double? _wdMinValue = null;
        public override Double MinValue
        {
            get
            {
                return _wdMinValue.HasValue ? _wdMinValue.Value : WorkTypeParameter.MinValue;
            }
            set
            {
                // With a work-type minimum of 0.5, setting 0.5 stores null and keeps inheriting.
                // Setting 0.8 stores 0.8 and marks MinValue as specific at this level. The
                // comparison is exact double equality.
                _wdMinValue = value == WorkTypeParameter.MinValue ? null : (Double?)value;
            }
        }

        internal Double? _wdMaxValue = null;
        public override Double MaxValue
        {
            get
            {
                return _wdMaxValue.HasValue ? _wdMaxValue.Value : WorkTypeParameter.MaxValue;
            }
            set
            {
                _wdMaxValue = value == WorkTypeParameter.MaxValue ? null : (Double?)value;
            }
        }

        internal Double? _wdStepSize = null;
        public override Double StepSize
        {
            get
            {
                return _wdStepSize.HasValue ? _wdStepSize.Value : WorkTypeParameter.StepSize;
            }
            set
            {
                _wdStepSize = value == WorkTypeParameter.StepSize ? null : (Double?)value;
            }
        }

        internal Double? _wdValue = null;
        public override Double Value
        {
            get
            {
                return _wdValue.HasValue ? _wdValue.Value : WorkTypeParameter.Value;
            }
            set
            {
                _wdValue = value == WorkTypeParameter.Value ? null : (Double?)value;
            }
        }

        /// <summary>
        /// Unlike Value, assigning here stores the number as given, even when it equals the work
        /// type's value, so it counts as a local override.
        /// </summary>
        public override Double? SpecificValue
        {
            get
            {
                return _wdValue;
            }
            set
            {
                _wdValue = value;
            }
        }

        public override Double? SpecificMinValue
        {
            get
            {
                return _wdMinValue;
            }
            set
            {
                _wdMinValue = value;
            }
        }

        public override Double? SpecificMaxValue
        {
            get
            {
                return _wdMaxValue;
            }
            set
            {
                _wdMaxValue = value;
            }
        }

        public override Double? SpecificStepSize
        {
            get
            {
                return _wdStepSize;
            }
            set
            {
                _wdStepSize = value;
            }
        }

        /// <summary>
        /// Gets or sets the parameter.
        /// </summary>
        /// <value>The parameter.</value>
        public override NumericParameterRanged Parameter
        {
            get { return WorkTypeParameter.Parameter; }
            set { WorkTypeParameter.Parameter = value; }
        }

        /// <summary>
        /// Each known field is specific when overridden here or at the work-type level. Any other
        /// Field value is never specific.
        /// </summary>
        public override bool IsSpecificValue(Field field)
        {
            switch (field)
            {
                case Field.MaxValue:
                    return IsSpecificWDValue(field) || WorkTypeParameter.IsSpecificValue(field);
                case Field.MinValue:
                    return IsSpecificWDValue(field) || WorkTypeParameter.IsSpecificValue(field);
                case Field.StepSize:
                    return IsSpecificWDValue(field) || WorkTypeParameter.IsSpecificValue(field);
                case Field.Value:
                    return IsSpecificWDValue(field) || WorkTypeParameter.IsSpecificValue(field);
                default:
                    return false;
            }
        }

        private bool IsSpecificWDValue(Field field)
        {
            switch (field)
            {
                case Field.MaxValue:
                    return (_wdMaxValue != null);
                case Field.MinValue:
                    return (_wdMinValue != null);
                case Field.StepSize:
                    return (_wdStepSize != null);
                case Field.Value:
                    return (_wdValue != null);
                default:
                    return false;
            }
        }

        /// <summary>
        /// A local override wins and takes the colour NumericParameterHelper registers for this
        /// type. An inherited override takes the work type's colour, and fields overridden at
        /// neither level are white.
        /// </summary>
        public override System.Windows.Media.Color ColorForField(Field field)
        {
            if (this.IsSpecificValue(field))
            {
                if (this.IsSpecificWDValue(field))
                {
                    return NumericParameterHelper.GetColorWPF(typeof(NumericWorkDefinitionParameter));
                }
                else if (this.WorkTypeParameter.IsSpecificValue(field))
                {
                    return this.WorkTypeParameter.ColorForField(field);
                }
                else
                {
                    return System.Windows.Media.Colors.White;
                }
            }
            return System.Windows.Media.Colors.White;
        }

        public override bool ColorForField(Treatment.Parameters.Field field, out int r, out int b, out int g)
        {
            // Outputs follow r, b, g order and start at 255 each. The return is true only when one
            // of the two levels supplied a colour.
            r = g = b = 255;
            if (IsSpecificValue(field))
            {
                if (IsSpecificWDValue(field))
                {
                    System.Windows.Media.Color col = NumericParameterHelper.GetColorWPF(typeof(NumericWorkDefinitionParameter));
                    r = col.R;
                    b = col.B;
                    g = col.G;
                    return true;
                }
                else if (this.WorkTypeParameter.IsSpecificValue(field))
                {
                    return this.WorkTypeParameter.ColorForField(field, out r, out b, out g);
                }
            }
            return false;
        }
    }
}
