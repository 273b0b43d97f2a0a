using System;

namespace SylaNex.DentalObjects
{
    /// <summary>
    /// Indicates with what minute intervals a due date is changed.
    /// </summary>
    public enum DueDateResolution
    {
        /// <summary>
        /// With this value the due date with be incremented or decremented by one minute.
        /// Use this if due date is to be in the form of a specific date <em>and</em> time (e.g. 2009-11-01 10:30).
        /// </summary>
        DateAndTime = 1, 

        /// <summary>
        /// With this value the due date with be incremented or decremented by one day.
        /// Use this if due date is to be in the form of a specific date without time (e.g. 2009-11-01).
        /// </summary>
        DateOnly = 60 * 24
    }
}
