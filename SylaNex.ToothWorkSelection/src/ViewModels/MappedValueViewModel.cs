/*
 * Selectable value for a mapped text parameter. Its description, tooltip and details are looked up
 * from translation keys derived from the short name.
 */
using DentalConfig;
using SylaNex.ToothWorkSelection.Helpers;

namespace SylaNex.ToothWorkSelection.ViewModels
{
    class MappedValueViewModel : AbstractTextParamValue
    {
        private readonly string _description;
        private readonly string _toolTip;
        private readonly string _mappedValueName;
        private readonly string _shortName;
        private string _parameterID;

        public MappedValueViewModel(string shortName, string mappedValueName, string parameterID, IMaterialConfigurationHelper configurationHelper)
        {
            _shortName = shortName;
            _mappedValueName = mappedValueName;
            _parameterID = parameterID;
            // A missing translation falls back to the raw key; for example, short name "X" shows
            // "X.MappedValue". The tooltip has no fallback, so a null result lets the base class
            // show its deselect hint instead.
            _description = configurationHelper.TranslateOrNull(shortName + ".MappedValue") ?? shortName + ".MappedValue";
            _toolTip = configurationHelper.TranslateOrNull(shortName + ".MappedValue.ToolTip");

            Details = configurationHelper.TranslateOrNull(shortName + ".MappedValue.Details") ?? shortName + ".MappedValue.Details";
        }

        /// <summary>
        /// The logical and display names are the same here: both are the constructor's short name.
        /// ParameterID returns the separate ID that was passed in.
        /// </summary>
        public override string LogicalShortName => _shortName;
        public override string DisplayShortName => _shortName;
        public override string Description => _description;
        public override string SpecificToolTip => _toolTip;
        public override bool IsVisible => true;

        public override string Category => null;

        public override string ParameterID => _parameterID;

        public string Details { get; private set; }
        internal string MappedValueName => _mappedValueName;
    }
}
