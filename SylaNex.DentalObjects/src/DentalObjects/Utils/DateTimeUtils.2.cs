using System;

namespace SylaNex.DentalObjects.Utils
{
    public class DateTimeUtils
    {
        public static bool EqualsApprox(DateTime dt1, DateTime dt2, TimeSpan delta)
        {
            // Strictly less than: a difference exactly equal to delta is not approximately equal.
            // The sign of delta is ignored.
            return Math.Abs((dt1 - dt2).Ticks) < Math.Abs(delta.Ticks);
        }

        /// <summary>
        /// Gives back a value indicating if dt1 comes before, after or is equals dt2 (scaled by resulution)
        /// </summary>
        /// <param name="dt1"></param>
        /// <param name="dt2"></param>
        /// <param name="resolution">resolution of the comparison</param>
        /// <returns></returns>
        public static int CompareInterval(DateTime dt1, DateTime dt2, TimeSpan resolution)
        {
            // Dividing by a double and truncating toward zero buckets both times into
            // resolution-sized slots. Example: with a 15 minute resolution, 10:07 and 10:14 land
            // in the same slot and compare as 0. A zero resolution gives infinity, and the cast of
            // that is not a usable slot.
            double ticks = resolution.Ticks;
            return ((long)(dt1.Ticks / ticks)).CompareTo((long)(dt2.Ticks / ticks));
        }

        /// <summary>
        /// Gives back a value indicating if dt1 comes before, after or is equals dt2 (scaled by resulution)
        /// </summary>
        /// <param name="dt1"></param>
        /// <param name="dt2"></param>
        /// <param name="resolution">resolution of the comparison</param>
        /// <returns></returns>
        public static int CompareInterval(DateTime dt1, DateTime dt2, DueDateResolution resolution)
        {
            // The enum value is taken as a number of minutes.
            return CompareInterval(dt1, dt2, TimeSpan.FromMinutes((int)resolution));
        }

        #region Rounding
        /// <summary>
        /// Round a date/time to the given resolution
        /// </summary>
        /// <param name="dt">Input-Date/Time to be rounded</param>
        /// <param name="resolution">resolution</param>
        /// <returns>rounded date time</returns>
        public static DateTime Round(DateTime dt, TimeSpan resolution)
        {
            // Math.Round uses banker's rounding, so a tick count exactly halfway between two steps
            // goes to the even multiple. Example: 10:07:30 at 15 minutes is 0.5 of a step from
            // 10:00 and rounds to the even step.
            return new DateTime((long)(Math.Round(dt.Ticks / (double)resolution.Ticks) * resolution.Ticks));
        }

        /// <summary>
        /// Round a timeSpan to the given resolution
        /// </summary>
        /// <param name="ts">input TimeSpan</param>
        /// <param name="resolution">resolution</param>
        /// <returns>rounded time span</returns>
        public static TimeSpan Round(TimeSpan ts, TimeSpan resolution)
        {
            return new TimeSpan((long)(Math.Round(ts.Ticks / (double)resolution.Ticks) * resolution.Ticks));
        }
        #endregion

        #region Ceiling
        /// <summary>
        /// Round up a date/time to the given resolution
        /// </summary>
        /// <param name="dt">Input-Date/Time to be rounded up</param>
        /// <param name="resolution">resolution</param>
        /// <returns>rounded date time</returns>
        public static DateTime Ceiling(DateTime dt, TimeSpan resolution)
        {
            // Going through double loses precision for large tick counts, so results are only
            // exact to about 15 to 16 significant digits of ticks.
            return new DateTime((long)(Math.Ceiling(dt.Ticks / (double)resolution.Ticks) * resolution.Ticks));
        }

        /// <summary>
        /// Round up a timeSpan to the given resolution
        /// </summary>
        /// <param name="ts">input TimeSpan</param>
        /// <param name="resolution">resolution</param>
        /// <returns>rounded time span</returns>
        public static TimeSpan Ceiling(TimeSpan ts, TimeSpan resolution)
        {
            return new TimeSpan((long)(Math.Ceiling(ts.Ticks / (double)resolution.Ticks) * resolution.Ticks));
        }
        #endregion

        #region Floor
        /// <summary>
        /// Round down a date/time to the given resolution
        /// </summary>
        /// <param name="dt">Input-Date/Time to be rounded down</param>
        /// <param name="resolution">resolution</param>
        /// <returns>rounded date time</returns>
        public static DateTime Floor(DateTime dt, TimeSpan resolution)
        {
            return new DateTime((long)(Math.Floor(dt.Ticks / (double)resolution.Ticks) * resolution.Ticks));
        }

        /// <summary>
        /// Round down a timeSpan to the given resolution
        /// </summary>
        /// <param name="ts">input TimeSpan</param>
        /// <param name="resolution">resolution</param>
        /// <returns>rounded time span</returns>
        public static TimeSpan Floor(TimeSpan ts, TimeSpan resolution)
        {
            return new TimeSpan((long)(Math.Floor(ts.Ticks / (double)resolution.Ticks) * resolution.Ticks));
        }
        #endregion
    }
}
