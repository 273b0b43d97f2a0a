/*
 * Overlays a work-definition choice on a textual work-type parameter. The chosen value is stored
 * only when its ShortName differs from the work type's current value, and otherwise read through.
 * The parameter definition is shared with the wrapped object through Parameter. Colour queries
 * mark a local choice yellow, pass through the work type's colour for a choice made there, and
 * otherwise report white.
 */
using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;
using System;
using System.Windows.Media;

namespace SylaNex.Base.WorkParameters.Model.Materials
{
    [Serializable]
    public class TextualWorkDefinitionParameter : TextualWorkTypeParameter
    {
        public TextualWorkDefinitionParameter()
        {
        }

        /// <summary>
        /// WorkTypeParameter must be assigned before Value, Parameter or the checks are used. The
        /// parameterless constructor leaves it null.
        /// </summary>
        public TextualWorkDefinitionParameter(TextualWorkTypeParameter wtParam)
        {
            this.WorkTypeParameter = wtParam;
        }
        internal TextualWorkTypeParameter WorkTypeParameter { get; set; }

        internal ParamTextValue _currValue = null;
        public override ParamTextValue Value
        {
            get
            {
                return _currValue == null ? WorkTypeParameter.Value : _currValue;
            }
            set
            {
                // Matching is by ShortName, not by reference, so a different object naming the
                // inherited value still clears the override, and null clears it too. The work
                // type's Value must be non-null when a non-null value is set.
                if (value == null || value.ShortName.Equals(WorkTypeParameter.Value.ShortName))
                {
                    _currValue = null;
                }
                else
                {
                    _currValue = value;
                }
            }
        }


        /// <summary>
        /// Gets or sets the parameter.
        /// </summary>
        /// <value>The parameter.</value>
        public override TextualParameter Parameter
        {
            get { return WorkTypeParameter.Parameter; }
            set { WorkTypeParameter.Parameter = value; }
        }

        #region update methods

        public override bool IsSpecificValue()
        {
            // True when either this level or the work type holds a specific value.
            return IsSpecificWDValue() || WorkTypeParameter.IsSpecificValue();
        }
        

        private bool IsSpecificWDValue()
        {
            return (_currValue != null);
        }

        [NonSerialized]
        private Color wdColor = Colors.Yellow;

        public override Color Color()
        {
            if (this.IsSpecificValue())
            {
                if (this.IsSpecificWDValue())
                {
                    return wdColor;
                }
                else if (this.WorkTypeParameter.IsSpecificValue())
                {
                    return this.WorkTypeParameter.Color();
                }
                else
                {
                    return Colors.White;
                }
            }

            return Colors.White;
        }

        public override bool Color(out int r, out int b, out int g)
        {
            // Outputs are in r, b, g order and default to 255. A local choice gives yellow (r 255,
            // g 255, b 0) and true. Otherwise the work type's result is returned when it holds a
            // specific value, or false.
            r = g = b = 255;
            if (this.IsSpecificValue())
            {
                if (this.IsSpecificWDValue())
                {
                    r = wdColor.R;
                    b = wdColor.B;
                    g = wdColor.G;
                    return true;
                }
                else if (this.WorkTypeParameter.IsSpecificValue())
                {
                    return this.WorkTypeParameter.Color(out r, out b, out g);
                }
            }
            return false;
        }
        #endregion
    }
}
