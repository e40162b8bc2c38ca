using System;
using System.Collections.Generic;
using System.Linq;

namespace QuataNia.Services.Impl.Statistic.BL
{
    /// <summary>
    /// Day and week figures from the kept event-log entries. Every ten minutes worn the clip logs one summary
    /// (FlogTenMinuteUprightInSeconds among them): ten minutes of wearing time, whose office fitness is the share
    /// of the ten minutes sat upright, in percent. A finished challenge is a FlogChallenge record (4000-4003).
    /// Days are local days; a week is the seven days ending on its last day (the page asks by the Sunday of a
    /// week starting Monday).
    /// </summary>
    public static class StatisticCalculator
    {
        private static readonly TimeSpan Slot = TimeSpan.FromMinutes(10);

        public static StatisticDayEntry Day(IEnumerable<StatisticItemTenMinuteRawEntry> entries, DateTime day)
        {
            var ofDay = entries.Where(e => e.Date.LocalDateTime.Date == day.Date).ToList();
            var slots = ofDay.Where(e => e.StatisticId == (int)StatisticIdsEnum.FlogTenMinuteUprightInSeconds)
                .Select(e => (Time: e.Date.LocalDateTime, Fitness: Math.Min(100f, e.Value * 100f / (float)Slot.TotalSeconds)))
                .OrderBy(s => s.Time).ToList();
            var highest = slots.OrderByDescending(s => s.Fitness).FirstOrDefault();
            return new StatisticDayEntry
            {
                WearingTime = Slot * slots.Count,
                OverallAverageOfficeFitness = slots.Count == 0 ? float.NaN : slots.Average(s => s.Fitness),
                HighestOfficeFitness = highest.Fitness,
                HighestOfficeFitnessTime = slots.Count == 0 ? day.Date : highest.Time,
                FinishedChallenges = ofDay.Count(e => e.StatisticId >= (int)StatisticIdsEnum.FlogChallengeUpright
                                                      && e.StatisticId <= (int)StatisticIdsEnum.FlogChallengeBackwardStretch),
            };
        }

        /// <summary>
        /// Over the days worn: their number, their average wearing time, and the days of the highest and the lowest
        /// average office fitness. A week without wearing has no day worn, no wearing time and both days on its last day.
        /// </summary>
        public static SatisticWeekEntry Week(IEnumerable<StatisticItemTenMinuteRawEntry> entries, DateTime lastDay)
        {
            var list = entries.ToList();
            var worn = Enumerable.Range(0, 7).Select(i => lastDay.Date.AddDays(i - 6))
                .Select(date => (Date: date, Entry: Day(list, date)))
                .Where(d => d.Entry.WearingTime > TimeSpan.Zero).ToList();
            if (worn.Count == 0)
                return new SatisticWeekEntry { HighestAverageOfficeFitnessTime = lastDay.Date, LowestAverageOfficeFitnessTime = lastDay.Date };
            var highest = worn.OrderByDescending(d => d.Entry.OverallAverageOfficeFitness).First();
            var lowest = worn.OrderBy(d => d.Entry.OverallAverageOfficeFitness).First();
            return new SatisticWeekEntry
            {
                ClipWearingTimeInDays = worn.Count,
                ClipWearingTime = TimeSpan.FromTicks((long)worn.Average(d => d.Entry.WearingTime.Ticks)),
                HighestAverageOfficeFitness = highest.Entry.OverallAverageOfficeFitness,
                HighestAverageOfficeFitnessTime = highest.Date,
                LowestAverageOfficeFitness = lowest.Entry.OverallAverageOfficeFitness,
                LowestAverageOfficeFitnessTime = lowest.Date,
            };
        }
    }
}
