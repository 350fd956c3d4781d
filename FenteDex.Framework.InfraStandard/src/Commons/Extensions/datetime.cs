using System;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.InfraStandard.Commons.Extensions
{
    public static class datetime
    {
        public enum DateInterval
        {
            Year,
            Month,
            Week,
            Day,
            Hour,
            Minute,
            Second
        }

        /// <summary>
        /// Counts the interval boundaries crossed from start to end, as SQL Server's DATEDIFF does
        /// (so EF queries and the C# path agree): 23:59 to 00:01 is 1 day, 31/12 to 01/01 is 1
        /// year. Negative when end is before start.
        /// </summary>
        public static int DateDiff(this DateTime start, DateTime end, DateIntervalEnum interval)
        {
            switch (interval)
            {
                case DateIntervalEnum.Years:
                    return end.Year - start.Year;
                case DateIntervalEnum.Months:
                    return (end.Year - start.Year) * 12 + end.Month - start.Month;
                case DateIntervalEnum.Weeks:
                    // Weeks start on Sunday, SQL Server's default.
                    return (int)((end.Date.AddDays(-(int)end.DayOfWeek) - start.Date.AddDays(-(int)start.DayOfWeek)).TotalDays / 7);
                case DateIntervalEnum.Days:
                    return (int)(end.Date - start.Date).TotalDays;
                case DateIntervalEnum.Hours:
                    return (int)((Trunc(end, TimeSpan.TicksPerHour) - Trunc(start, TimeSpan.TicksPerHour)) / TimeSpan.TicksPerHour);
                case DateIntervalEnum.Minutes:
                    return (int)((Trunc(end, TimeSpan.TicksPerMinute) - Trunc(start, TimeSpan.TicksPerMinute)) / TimeSpan.TicksPerMinute);
                case DateIntervalEnum.Seconds:
                    return (int)((Trunc(end, TimeSpan.TicksPerSecond) - Trunc(start, TimeSpan.TicksPerSecond)) / TimeSpan.TicksPerSecond);
                default:
                    throw new ArgumentOutOfRangeException(nameof(interval));
            }
        }

        public static double DateDiff(this DateTime start, DateInterval interval, DateTime end)
        {
            return DateDiff(start, end, (DateIntervalEnum)Enum.Parse(typeof(DateIntervalEnum), interval.ToString()));
        }

        private static long Trunc(DateTime value, long ticks) => value.Ticks - value.Ticks % ticks;

        public static DateTime LastDayOfMonth(DateTime value)
        {
            return new DateTime(value.Year, value.Month, DateTime.DaysInMonth(value.Year, value.Month));
        }

        /// <summary>
        /// Turns a UTC time (as the bank APIs send it) into the machine's local time; a value
        /// already marked Local is returned as is.
        /// </summary>
        public static DateTime AddTimeZoneLocal(this DateTime value)
        {
            return value.Kind == DateTimeKind.Local ? value : DateTime.SpecifyKind(value, DateTimeKind.Utc).ToLocalTime();
        }

        public static DateTime? AddTimeZoneLocal(this DateTime? value)
        {
            return value?.AddTimeZoneLocal();
        }

        public static bool HasNotValue(this DateTime? value) => !value.HasValue;
    }
}
