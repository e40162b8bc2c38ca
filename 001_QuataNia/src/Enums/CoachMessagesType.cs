namespace QuataNia.Enums
{
    /// <summary>
    /// Category of a coach message, in rising priority: a message of a lower type does not replace one of a higher
    /// type that has not expired.
    /// </summary>
    public enum CoachMessagesType
    {
        Office,
        BlePush,
        Infrastructure
    }
}
