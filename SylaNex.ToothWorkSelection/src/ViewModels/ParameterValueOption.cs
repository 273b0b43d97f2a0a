/*
 * Holds one selectable value of type T for a parameter, with display text that falls back to the
 * value itself. The caller sets the name, description, tooltip and restriction text after
 * construction. The restriction state comes from the optional value metadata.
 */
using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;
using SylaNex.DentalObjects.Model.Treatment.Parameters;
using SylaNex.ToothWorkSelection.Helpers;
using System;

namespace SylaNex.ToothWorkSelection.ViewModels
{
    [System.Diagnostics.DebuggerDisplay("{Name}")]
    public class ParameterValueOption<T>
    {
        private string _name;
        private string _description;

        public ParameterValueOption(AParameter parameter, T value)
        {
            // The object cast makes this a reference comparison, so any == operator defined for
            // AParameter is bypassed by the null check.
            if ((object)parameter == null) { throw new ArgumentNullException(nameof(parameter)); }
            Parameter = parameter;
            Value = value;
        }

        public AParameter Parameter { get; private set; }

        public T Value { get; private set; }

        public ParameterValueMetadata ValueMetadata { get; set; }

        public string Name
        {
            get
            {
                if (string.IsNullOrEmpty(_name))
                {
                    return Convert.ToString(Value);
                }
                else
                {
                    return _name;
                }
            }
            set
            {
                _name = value;
            }
        }

        public string Description
        {
            get
            {
                // This falls back to the raw name field, not to Name. With Value 5 and no name
                // set, Name returns "5" but Description returns null.
                return _description ?? _name;
            }
            set
            {
                _description = value;
            }
        }

        public string ToolTip { get; set; }
        public bool HasToolTip { get { return ToolTip != null; } }
        public bool IsRestricted { get { return ValueMetadata != null && ValueMetadata.GetValueRestrictions() != ValueRestrictions.None; } }
        public string RestrictionInfo { get; set; }
    }
}
