namespace SylaNex.Import.iTero
{
    /// <summary>
    /// Settings a converter reads besides the application settings.
    /// </summary>
    public class iTeroConverterSettings
    {
        public string ScanImport01ScanDataTransformationMatrixFilenameTemplate { get; set; }

        /// <summary>
        /// Folder that relative matrix file names are resolved against.
        /// </summary>
        public string ScanImport01MatrixDirRootDir { get; set; }
    }
}
