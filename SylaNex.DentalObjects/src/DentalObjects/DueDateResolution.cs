namespace SylaNex.DentalObjects
{
    /// <summary>
    /// The value is the resolution in minutes.
    /// </summary>
    public enum DueDateResolution
    {
        DateAndTime = 1,
        /// <summary>
        /// 60 * 24 = 1440 minutes, one day, while DateAndTime resolves to 1 minute.
        /// </summary>
        DateOnly = 60 * 24 //in minutes
    }
}
