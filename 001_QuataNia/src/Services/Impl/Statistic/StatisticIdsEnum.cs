/*
 * Gives statistic kinds fixed integer codes, grouped by thousands: codes in the 3000s are
 * ten-minute entries, codes in the 4000s are challenge entries, and codes in the 5000s are raw
 * ten-minute entries.
 */
namespace QuataNia.Services.Impl.Statistic
{
    /// <summary>
    /// Every member has an explicit value, so the codes stay the same when members are reordered or
    /// inserted. A new entry needs an unused value inside its group.
    /// </summary>
    public enum StatisticIdsEnum
    {
        FlogTenMinuteMovementWithoutFeedback = 3000,
        FlogTenMinuteMovementAfterFeedback = 3001,
        FlogTenMinuteLeanbackWithoutFeedback = 3004,
        FlogTenMinuteLeanbackAfterFeedback = 3005,
        FlogTenMinuteUprightWithoutFeedback = 3006,
        FlogTenMinuteUprightAfterFeedback = 3007,
        FlogTenMinuteStepWithoutFeedback = 3008,
        FlogTenMinuteStepAfterFeedback = 3009,
        FlogTenMinuteMovementCount = 3010,
        FlogTenMinuteLeanbackInSeconds = 3011,
        FlogTenMinuteUprightInSeconds = 3012,
        FlogTenMinuteStepCount = 3013,
        FlogChallengeUpright = 4000,
        FlogChallengeForwardBend = 4001,
        FlogChallengeSidewardStretch = 4002,
        FlogChallengeBackwardStretch = 4003,
        FlogTenMinuteRawMovement = 5000,
        FlogTenMinuteRawUpright = 5001,
        FlogTenMinuteRawLeanback = 5002,
        FlogTenMinuteRawSteps = 5003,
        FlogTenMinuteRawChallenge = 5004,
        FlogTenMinuteOfficeFitnessRawWithoutFeedback = 5005,
        FlogTenMinuteOfficeFitnessRawWithFeedback = 5006,
    }
}
