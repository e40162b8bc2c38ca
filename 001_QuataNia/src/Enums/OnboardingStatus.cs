using System.Runtime.Serialization;

namespace QuataNia.Enums
{
    /// <summary>
    /// Progress of an onboarding category; the names on the wire are the EnumMember values.
    /// </summary>
    public enum OnboardingStatus
    {
        [EnumMember(Value = "not_started")] NotStarted,
        [EnumMember(Value = "in_progress")] InProgress,
        [EnumMember(Value = "completed")] Completed,
        [EnumMember(Value = "skipped")] Skipped
    }
}
