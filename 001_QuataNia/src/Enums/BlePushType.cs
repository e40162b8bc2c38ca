namespace QuataNia.Enums
{
    /// <summary>
    /// Kind of push message the clip sends over BLE.
    /// </summary>
    public enum BlePushType
    {
        Battery,
        Posture,
        Motion,
        DailyExercise,
        DailyGoalSteps,
        DailyGoalMovements,
        DailyGoalUpright,
        DailyGoalLeanback
    }
}
