using System;
using QuataNia.Resx;

namespace QuataNia
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// Midnight of the day the week containing date starts on; a date on startOfWeek gives
        /// its own day.
        /// </summary>
        public static DateTime StartOfWeek(this DateTime date, DayOfWeek startOfWeek)
        {
            int daysSinceStart = (7 + (date.DayOfWeek - startOfWeek)) % 7;
            return date.Date.AddDays(-daysSinceStart);
        }

        /// <summary>
        /// How long ago date was, in the largest whole unit (seconds up to years), e.g. "5mins ago".
        /// A date in the future counts as 0 seconds ago.
        /// </summary>
        public static string TimeAgo(this DateTime date)
        {
            return TimeAgo(date, DateTime.Now);
        }

        internal static string TimeAgo(this DateTime date, DateTime now)
        {
            TimeSpan span = now > date ? now - date : TimeSpan.Zero;
            if (span.TotalMinutes < 1)
                return Format((int)span.TotalSeconds, AppResources.TimeAgoSecond, AppResources.TimeAgoSeconds);
            if (span.TotalHours < 1)
                return Format((int)span.TotalMinutes, AppResources.TimeAgoMinute, AppResources.TimeAgoMinutes);
            if (span.TotalDays < 1)
                return Format((int)span.TotalHours, AppResources.TimeAgoHour, AppResources.TimeAgoHours);
            if (span.TotalDays < 30)
                return Format((int)span.TotalDays, AppResources.TimeAgoDay, AppResources.TimeAgoDays);
            if (span.TotalDays < 365)
                return Format((int)span.TotalDays / 30, AppResources.TimeAgoMonth, AppResources.TimeAgoMonths);
            return Format((int)span.TotalDays / 365, AppResources.TimeAgoYear, AppResources.TimeAgoYears);
        }

        private static string Format(int count, string one, string many)
        {
            return string.Format(count == 1 ? one : many, count);
        }
    }
}
