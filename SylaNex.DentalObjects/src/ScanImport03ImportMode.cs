namespace SylaNex {
    /// <summary>
    /// Some programs are one import mode. Some can switch between them. And for
    /// some, there is no API how silenty import them both.
    /// </summary>
    public enum ScanImport03ImportMode {
        /// <summary>
        /// Unlike the first scan import mode, this one adds All for using both modes.
        /// </summary>
        None,
        Default,
        Direct,
        All
    }
}
