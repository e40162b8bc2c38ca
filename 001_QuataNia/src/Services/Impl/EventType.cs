namespace QuataNia.Services.Impl
{
    /// <summary>
    /// Start or end of a scheduled exercise.
    /// </summary>
    public enum EventType
    {
        ExerciseSchedulerStarted,
        ExerciseSchedulerFinished
    }
}
