/*
 * Checks the statistics arithmetic on a few ten-minute raw entries: Day turns one date's entries
 * into wearing time and office fitness, and Week compares the worn days of a week, including a
 * week with none.
 */
using System;
using QuataNia.Services.Impl.Statistic;
using QuataNia.Services.Impl.Statistic.BL;
using Xunit;

namespace QuataNia.Tests
{
    public class StatisticCalculatorTests
    {
        private static StatisticItemTenMinuteRawEntry Entry(StatisticIdsEnum id, int day, int hour, int minute, int value) =>
            new StatisticItemTenMinuteRawEntry { StatisticId = (int)id, Date = new DateTimeOffset(new DateTime(2026, 12, day, hour, minute, 0)), Value = value };

        [Fact]
        public void TenMinuteSummariesMakeTheDaysWearingTimeAndOfficeFitness_TheWeekComparesTheDaysWorn()
        {
            // Fitness is upright seconds out of 600 for a record, so 600 gives 100%, 300 gives 50%
            // and 150 gives 25%.
            var entries = new[]
            {
                // Monday 7 December: ten minutes all upright, ten half upright, one challenge.
                Entry(StatisticIdsEnum.FlogTenMinuteUprightInSeconds, 7, 9, 10, 600),
                Entry(StatisticIdsEnum.FlogTenMinuteMovementCount, 7, 9, 10, 4),
                Entry(StatisticIdsEnum.FlogTenMinuteUprightInSeconds, 7, 9, 20, 300),
                Entry(StatisticIdsEnum.FlogChallengeUpright, 7, 9, 30, 12),
                // Wednesday: ten minutes a quarter upright.
                Entry(StatisticIdsEnum.FlogTenMinuteUprightInSeconds, 9, 10, 10, 150),
            };

            var monday = StatisticCalculator.Day(entries, new DateTime(2026, 12, 7));
            Assert.Equal(TimeSpan.FromMinutes(20), monday.WearingTime);
            // (100 + 50) / 2 = 75; the movement count and the challenge add neither wearing time
            // nor fitness.
            Assert.Equal(75f, monday.OverallAverageOfficeFitness);
            Assert.Equal((100f, new DateTime(2026, 12, 7, 9, 10, 0)), (monday.HighestOfficeFitness, monday.HighestOfficeFitnessTime));
            // The challenge counts once although its value is 12.
            Assert.Equal(1f, monday.FinishedChallenges);
            // A day without entries averages to NaN, not zero.
            Assert.True(float.IsNaN(StatisticCalculator.Day(entries, new DateTime(2026, 12, 8)).OverallAverageOfficeFitness));

            var week = StatisticCalculator.Week(entries, new DateTime(2026, 12, 13));
            // Monday and Wednesday are the worn days; their 30 minutes average 15 per worn day.
            Assert.Equal(2f, week.ClipWearingTimeInDays);
            Assert.Equal(TimeSpan.FromMinutes(15), week.ClipWearingTime);
            Assert.Equal((75f, new DateTime(2026, 12, 7)), (week.HighestAverageOfficeFitness, week.HighestAverageOfficeFitnessTime));
            Assert.Equal((25f, new DateTime(2026, 12, 9)), (week.LowestAverageOfficeFitness, week.LowestAverageOfficeFitnessTime));
            // With no entries the week counts no days and gives the date passed in as its highest
            // average's date.
            var unworn = StatisticCalculator.Week(entries, new DateTime(2026, 12, 6));
            Assert.Equal((0f, new DateTime(2026, 12, 6)), (unworn.ClipWearingTimeInDays, unworn.HighestAverageOfficeFitnessTime));
        }
    }
}
