namespace SylaNex {
    /// <summary>
    /// Some programs are one import mode. Some can switch between them. And for
    /// some, there is no API to import them both silenty. 
    /// </summary>
    public enum ScanImport01ImportMode {
        /// <summary>
        /// None disables import; Default and Direct select the mode.
        /// </summary>
        None,
        Default,
        Direct
    }
}
