namespace SylaNex
{
    /// <summary>
    /// All known file extensions which are not additional files to partial files.
    /// </summary>
    public sealed class KnownExtensions
    {
        /// <summary>
        /// Each value includes the leading dot, so it compares directly with the result of
        /// Path.GetExtension.
        /// </summary>
        public KnownExtensions() {}

        // single file desc
        public static readonly string ImplantPlanningExtension = ".implantPlanningInfo";
        public static readonly string DicomInfoExtension = ".dicomInfo";
		public static readonly string PartialInfoExtension = ".partialInfo";

        // multi data desc
        public static readonly string ModelInfoExtension = ".modelInfo";
		public static readonly string ScanInfoExtension = ".scanInfo";
        public static readonly string SurgicalGuideInfoExtension = ".surgicalGuideInfo";
    }
}
