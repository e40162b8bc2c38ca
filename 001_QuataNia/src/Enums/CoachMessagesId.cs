namespace QuataNia.Enums
{
    /// <summary>
    /// Identifies a coach message.
    /// </summary>
    public enum CoachMessagesId
    {
    }
}
