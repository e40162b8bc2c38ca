using System;

namespace QuataNia.Services.Impl.Statistic
{
    /// <summary>
    /// Summary of one day's statistics. OverallAverageOfficeFitness is NaN for a day without
    /// samples.
    /// </summary>
    public class StatisticDayEntry
    {
        public float FinishedChallenges { get; set; }

        public float HighestOfficeFitness { get; set; }

        public DateTime HighestOfficeFitnessTime { get; set; }

        public float OverallAverageOfficeFitness { get; set; }

        public TimeSpan WearingTime { get; set; }
    }
}
