namespace SylaNex.DentalObjects.Utils
{
    /// <summary>
    /// Defines the severity of an information presented to the user.
    /// </summary>
    public enum MessageSeverity
    {
        /// <summary>
        /// Error is 0 and the default value, so a lower number means a more severe message.
        /// </summary>
        Error=0,
        Warning=1,
        Information=2
    }
}
