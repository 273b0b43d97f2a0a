/*
 * Compares dates within a tolerance or by resolution bucket, and snaps dates and spans to
 * multiples of a resolution. Each snap divides ticks by the resolution as a double, rounds, and
 * multiplies back; results are built from raw ticks, so a DateTime's Kind is not kept.
 */
using System;

namespace SylaNex.DentalObjects.Utils
{
    public class DateTimeUtils
    {
        public static bool EqualsApprox(DateTime dt1, DateTime dt2, TimeSpan delta)
        {
            // A difference exactly equal to delta counts as not equal; the sign of delta is
            // ignored.
            return Math.Abs((dt1 - dt2).Ticks) < Math.Abs(delta.Ticks);
        }

        public static int CompareInterval(DateTime dt1, DateTime dt2, TimeSpan resolution)
        {
            var resolutionTicks = (double)resolution.Ticks;

            // Compares truncated bucket indices: with 15 minutes, 10:01 and 10:14 share a bucket
            // and compare equal, while 10:14 and 10:16 do not.
            return ((long)(dt1.Ticks/resolutionTicks)).CompareTo((long)(dt2.Ticks/resolutionTicks));
        }

        public static int CompareInterval(DateTime dt1, DateTime dt2, DueDateResolution resolution)
        {
            // The enum value is taken as a number of minutes.
            return  CompareInterval(dt1, dt2, TimeSpan.FromMinutes((int)resolution));
        }

        /// <summary>
        /// Returns the date rounded to the nearest multiple of the specified resolution
        /// </summary>
        public static DateTime Round(DateTime dt, TimeSpan resolution)
        {
            // Math.Round uses banker's rounding: with 10 minutes, 10:05 (60.5 buckets) gives 10:00
            // but 10:15 (61.5) gives 10:20.
            return new DateTime((long)(Math.Round(dt.Ticks/(double)resolution.Ticks) * resolution.Ticks));
        }

        public static TimeSpan Round(TimeSpan ts, TimeSpan resolution)
        {
            return new TimeSpan((long)(Math.Round(ts.Ticks/(double)resolution.Ticks) * resolution.Ticks));
        }

        /// <summary>
        /// Returns the interval, starting after or directly at the specified date, that is divisible by the specified resolution
        /// </summary>
        public static DateTime Ceiling(DateTime dt, TimeSpan resolution)
        {
            // With 15 minutes, 10:01 becomes 10:15, while an exact multiple such as 10:15 stays
            // unchanged.
            return new DateTime((long)(Math.Ceiling(dt.Ticks/(double)resolution.Ticks) * resolution.Ticks));
        }

        public static TimeSpan Ceiling(TimeSpan ts, TimeSpan resolution)
        {
            return new TimeSpan((long)(Math.Ceiling(ts.Ticks/(double)resolution.Ticks) * resolution.Ticks));
        }

        public static DateTime Floor(DateTime dt, TimeSpan resolution)
        {
            return new DateTime((long)(Math.Floor(dt.Ticks/(double)resolution.Ticks) * resolution.Ticks));
        }

        public static TimeSpan Floor(TimeSpan ts, TimeSpan resolution)
        {
            return new TimeSpan((long)(Math.Floor(ts.Ticks/(double)resolution.Ticks) * resolution.Ticks));
        }
    }
}
