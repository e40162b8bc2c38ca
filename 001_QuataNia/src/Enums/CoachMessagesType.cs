namespace QuataNia.Enums
{
    /// <summary>
    /// Category of a coach message.
    /// </summary>
    public enum CoachMessagesType
    {
    }
}
