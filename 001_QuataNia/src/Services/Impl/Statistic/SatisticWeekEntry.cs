using System;

namespace QuataNia.Services.Impl.Statistic
{
    /// <summary>
    /// Summary of one week's statistics (StatisticCalculator.Week): ClipWearingTimeInDays is the number of days
    /// worn, ClipWearingTime their average wearing time.
    /// </summary>
    public class SatisticWeekEntry
    {
        public TimeSpan ClipWearingTime { get; set; }

        public float ClipWearingTimeInDays { get; set; }

        public float HighestAverageOfficeFitness { get; set; }

        public DateTime HighestAverageOfficeFitnessTime { get; set; }

        public float LowestAverageOfficeFitness { get; set; }

        public DateTime LowestAverageOfficeFitnessTime { get; set; }
    }
}
