namespace QuataNia.Enums.Cards
{
    /// <summary>
    /// Command parameter of a challenge card.
    /// </summary>
    public enum ChallengeCommandType
    {
        start,
        finished,
        cancelled
    }
}
