namespace SylaNex.DentalObjects.Utils
{
    /// <summary>
    /// Indicates a validation messages severity.
    /// </summary>
    public enum MessageSeverity
    {
        /// <summary>
        /// Ordered from most to least severe.
        /// </summary>
        Error,
        Warning,
        Information
    }
}
