/*
 * Checks the DateTime extensions StartOfWeek and TimeAgo against fixed times.
 */
using System;
using Xunit;

namespace QuataNia.Tests
{
    public class ExtensionTests
    {
        [Fact]
        public void StartOfWeekGoesBackToMondayAcrossTheSunday()
        {
            // A Sunday at 23:30 goes back six days to Monday at midnight, and a Monday at 08:00
            // goes to the same day's midnight. With Sunday as the first day, a Sunday stays where
            // it is.
            var monday = new DateTime(2024, 5, 6);
            Assert.Equal(monday, new DateTime(2024, 5, 12, 23, 30, 0).StartOfWeek(DayOfWeek.Monday));
            Assert.Equal(monday, monday.AddHours(8).StartOfWeek(DayOfWeek.Monday));
            Assert.Equal(new DateTime(2024, 5, 12), new DateTime(2024, 5, 12).StartOfWeek(DayOfWeek.Sunday));
        }

        [Fact]
        public void TimeAgoUsesTheLargestWholeUnit()
        {
            var now = new DateTime(2024, 5, 12, 12, 0, 0);
            // A single unit is written without a number, as "sec", "hr" or "year". A future time
            // gives 0secs, 90 minutes round down to one hour and 65 days to two months.
            Assert.Equal("sec ago", now.AddSeconds(-1).TimeAgo(now));
            Assert.Equal("0secs ago", now.AddMinutes(5).TimeAgo(now));
            Assert.Equal("5mins ago", now.AddMinutes(-5).TimeAgo(now));
            Assert.Equal("hr ago", now.AddMinutes(-90).TimeAgo(now));
            Assert.Equal("3days ago", now.AddDays(-3).TimeAgo(now));
            Assert.Equal("2months ago", now.AddDays(-65).TimeAgo(now));
            Assert.Equal("year ago", now.AddDays(-400).TimeAgo(now));
        }
    }
}
