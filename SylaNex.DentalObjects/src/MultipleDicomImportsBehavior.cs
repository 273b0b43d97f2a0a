namespace SylaNex {
    /// <summary>
    /// This enum defines which dicom data will be use during the import, if more than
    /// one set is defined.
    /// </summary>
    public enum MultipleDicomImportsBehavior
    {
        /// <summary>
        /// Chooses between the first set, the last set or asking the user.
        /// </summary>
        KeepFirst, UseLast, AskUser
    }
}
