/*
 * How a long-running task ended: unknown, cancelled, done or failed.
 */
using SylaNex.DentalObjects;

namespace SylaNex.DentalObjects
{
    public enum LongRunningTaskFinishingType
    {
        Unknown,
        Cancelled,
        Done,
        Failed
    }
}
