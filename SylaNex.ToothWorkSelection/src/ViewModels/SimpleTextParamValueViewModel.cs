/*
 * Adapts one selectable text value, either a plain parameter value or a dependent-parameter value,
 * to the common text-value model used by the text parameter view models. Each constructor fills
 * the same state from its source: translated description and tooltip, restriction state from the
 * value's metadata, a translated restriction message, and an optional background from display
 * options. Only one of the two wrapped values is set per instance, and the short-name and
 * inner-value getters read whichever is present.
 */
using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;
using SylaNex.DataAccess.Model.Treatment.Parameters;
using SylaNex.DentalObjects.Model;
using SylaNex.DentalObjects.Model.Treatment.Parameters;
using SylaNex.DentalObjects.Model.Treatment.Parameters.Dependent;
using SylaNex.ToothWorkSelection.Helpers;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace SylaNex.ToothWorkSelection.ViewModels
{
    public class SimpleTextParamValueViewModel : AbstractTextParamValue
    {
        /// <summary>
        /// Short name of the choice that leaves a wrapped parameter's value as it is.
        /// </summary>
        public const string NO_SET = "NO_SET";

        private bool _isRestricted = false;
        private readonly ParamTextValue _ptv;
        /// <summary>
        /// Only the dependent-value constructor sets this. Exactly one of this field and _ptv is
        /// non-null.
        /// </summary>
        private readonly DependentParamTextValue _dptv;
        private readonly bool _isVisible;
        private readonly string _parameterId;
        /// <summary>
        /// Only the dependent-value constructor assigns this, so Category is null for plain values.
        /// </summary>
        private string _categoryName;
        private string _description;
        private string _toolTip;

        public SimpleTextParamValueViewModel(ParamTextValue value, bool visible, string parameterID, IMaterialConfigurationHelper configurationHelper)
        {
            _ptv = value;
            _isVisible = visible;
            _parameterId = parameterID;

            _description = configurationHelper.Translate(value);
            _toolTip = configurationHelper.TranslateToolTip(value);

            _isRestricted = IsValueRestricted(value.Metadata);
            // For parameter "P" and value short name "V" the message key is "P.V.restricted".
            RestrictionInfo = configurationHelper.Translate((object)(parameterID + "." + value.ShortName + ".restricted"));
            // Value-level options are passed first and parameter-level options second.
            // ApplyDisplayOptions lets a later non-null background overwrite an earlier one, so a
            // parameter-wide background wins over the value's own.
            ApplyDisplayOptionsIfAny(value.Metadata == null ? null : value.Metadata.DisplayOptions, value.Parameter.ValueDisplayOptions);
        }

        public SimpleTextParamValueViewModel(DependentParamTextValue value, bool visible, string parameterID, string categoryName, IMaterialConfigurationHelper configurationHelper)
        {
            _dptv = value;
            _isVisible = visible;
            _parameterId = parameterID;
            _categoryName = categoryName;
            _description = configurationHelper.Translate(value);
            _toolTip = configurationHelper.TranslateToolTip(value);
            _isRestricted = IsValueRestricted(value.Metadata);
            RestrictionInfo = configurationHelper.Translate((object)(parameterID + "." + value.ShortName + ".restricted"));
            ApplyDisplayOptionsIfAny(value.Metadata == null ? null : value.Metadata.DisplayOptions, value.Parameter.ValueDisplayOptions);
        }

        /// <summary>
        /// Values without display options never reach ApplyDisplayOptions, which handles brushes,
        /// so they are built without the WPF media types loaded.
        /// </summary>
        private void ApplyDisplayOptionsIfAny(params ValueDisplayOptions[] options)
        {
            if (options.Any(o => (object)o != null))
            {
                ApplyDisplayOptions(options);
            }
        }

        internal object InnerValue { get { return _ptv ?? (object)_dptv; } }
        /// <summary>
        /// Logical and display short names are identical here. As a result, TextParamViewModel
        /// lookups by LogicalShortName match against the wrapped value's short name.
        /// </summary>
        public override string LogicalShortName { get { return DisplayShortName; } }
        public override string DisplayShortName { get { return _ptv == null ? _dptv.ShortName : _ptv.ShortName; } }
        public override string Description { get { return _description; } }
        public override string SpecificToolTip { get { return _toolTip; } }
        public override bool IsVisible { get { return _isVisible; } }
        public override string Category { get { return _categoryName; } }
        public override string ParameterID { get { return _parameterId; } }
        public override bool IsRestricted { get { return _isRestricted; } }
        public string RestrictionInfo { get; private set; }
        public Brush Background { get; private set; }

        private bool IsValueRestricted(ParameterValueMetadata valueMetadata)
        {
            if ((object)valueMetadata == null)
            {
                return false;
            }

            return valueMetadata.GetValueRestrictions() != ValueRestrictions.None;
        }

        private void ApplyDisplayOptions(params ValueDisplayOptions[] options)
        {
            // Nulls must be skipped entry by entry, because the IfAny check only guarantees that
            // at least one entry is non-null. An entry without a background leaves any earlier
            // background in place.
            foreach (ValueDisplayOptions o in options)
            {
                if ((object)o != null)
                {
                    if ((object)o.Background != null)
                    {
                        Background = o.Background;
                    }
                }
            }
        }
    }
}
