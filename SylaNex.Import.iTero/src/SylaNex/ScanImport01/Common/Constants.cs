namespace SylaNex.ScanImport01.Common
{
    /// <summary>
    /// Extensions of the marker files that the myiTero connector writes into its folder.
    /// </summary>
    public static class Constants
    {
        public const string MyiTeroWatchFileExtension = ".myiteroproject";
        public const string MyiTeroUploadFileExtension = ".myiterouploadcompleted";
        public const string MyiTeroCaseStateMessageExtension = ".myiterocasestate";
    }
}
