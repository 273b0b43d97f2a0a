namespace SylaNex.DentalObjects
{
    /// <summary>
    /// This enum is used to describe how the values from a source object should be copied in the target object.
    /// Currently only added for the parameter force/torque.
    /// </summary>
    public enum CopyRange
    {
        /// <summary>
        /// SINGLE copies one value and RANGE copies a range of values.
        /// </summary>
        SINGLE,
        RANGE
    } ;
}
