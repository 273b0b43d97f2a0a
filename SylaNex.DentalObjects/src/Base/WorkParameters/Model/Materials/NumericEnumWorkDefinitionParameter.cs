/*
 * Layers a work-definition override over a numeric enumeration work-type parameter. The current
 * value and the list of allowed values are stored only when set here, and otherwise read through
 * to the wrapped parameter. The parameter definition itself is shared with the wrapped object,
 * since Parameter forwards both get and set. Override state also drives colouring: a value changed
 * at this level reports yellow, and one changed only at the work-type level reports that level's
 * colour.
 */
using System;
using System.Collections.Generic;
using DentalConfig.Utils;
using System.Windows.Media;
using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;

namespace SylaNex.Base.WorkParameters.Model.Materials
{
    [Serializable]
    public class NumericEnumWorkDefinitionParameter : NumericEnumWorkTypeParameter
    {
        public NumericEnumWorkDefinitionParameter()
        {
        }
        /// <summary>
        /// The parameterless constructor leaves WorkTypeParameter null. Value, the Underlying
        /// members, Parameter and the override checks therefore need this constructor or a later
        /// assignment. Only Values copes with a null work type, by returning an empty list.
        /// </summary>
        public NumericEnumWorkDefinitionParameter(NumericEnumWorkTypeParameter wtParam)
        {
            this.WorkTypeParameter = wtParam;
        }
        #region underlying object

        [NonSerialized]
        public static Color wdColor = Colors.Yellow;

        /// <summary>
        /// WinForms copy of the yellow marker, computed once from wdColor when the type
        /// initialises.
        /// </summary>
        [NonSerialized]
        public static System.Drawing.Color ColorWinforms = ColorUtil.ToWinformsColor(wdColor);

        private IList<DoubleEnumValue> _values;
        private NumericEnumWorkTypeParameter WorkTypeParameter { get; set; }

        public override DoubleEnumValue Value
        {
            get
            {
                return (_value != null) ? _value : WorkTypeParameter.Value;
            }
            set
            {
                // Assigning the work type's own value, compared with ==, clears the override. The
                // getter then reads through again, and this level no longer reports an overridden
                // default.
                _value = (value == WorkTypeParameter.Value) ? null : value;
            }
        }

        public override IList<DoubleEnumValue> Values
        {
            get
            {
                // A non-null list set here replaces the work type's list entirely. Without a work
                // type, a new empty list is returned and not stored.
                return _values ?? ((WorkTypeParameter != null) ? WorkTypeParameter.Values : new List<DoubleEnumValue>());
            }
            set
            {
                _values = value;
            }
        }

        /// <summary>
        /// Gets the are values overridden.
        /// </summary>
        /// <value>The are values overridden.</value>
        public override bool AreValuesOverridden
        {
            get { return _values != null; }
        }

        /// <summary>
        /// Gets the underlying default value.
        /// </summary>
        /// <value>The underlying default value.</value>
        public override DoubleEnumValue UnderlyingDefaultValue
        {
            get { return WorkTypeParameter.Value; }
        }

        /// <summary>
        /// Gets the underlying values.
        /// </summary>
        /// <value>The underlying values.</value>
        public override IList<DoubleEnumValue> UnderlyingValues
        {
            get { return WorkTypeParameter.Values; }
        }
        /// <summary>
        /// Gets or sets the parameter.
        /// </summary>
        /// <value>The parameter.</value>
        public override NumericParameterEnumerative Parameter
        {
            get { return WorkTypeParameter.Parameter; }
            set { WorkTypeParameter.Parameter = value; }
        }
        #endregion

        private bool IsOverriddenDefaultValueForWorkDef()
        {
            return _value != null;
        }
        /// <summary>
        /// Determines whether [is overridden default value].
        /// </summary>
        /// <returns>Is Overridden Default Value</returns>
        public override bool IsOverriddenDefaultValue()
        {
            // True when either this level or the work-type level overrides the default.
            return this.IsOverriddenDefaultValueForWorkDef() || this.WorkTypeParameter.IsOverriddenDefaultValue();
        }

        public override bool ColorForDefaultValue(out int r, out int b, out int g)
        {
            // Outputs are in r, b, g order and default to white, 255 each. The result is true only
            // when a colour was assigned: yellow (r 255, g 255, b 0) for this level, or whatever
            // the work type reports.
            r = g = b = 255;
            if (this.IsOverriddenDefaultValue())
            {
                if (this.IsOverriddenDefaultValueForWorkDef())
                {
                    r = NumericEnumWorkDefinitionParameter.wdColor.R;
                    b = NumericEnumWorkDefinitionParameter.wdColor.B;
                    g = NumericEnumWorkDefinitionParameter.wdColor.G;
                    return true;
                }
                if (this.WorkTypeParameter.IsOverriddenDefaultValue())
                {
                    return this.WorkTypeParameter.ColorForDefaultValue(out r, out b, out g);
                }
            }
            return false;
        }
    }
}
