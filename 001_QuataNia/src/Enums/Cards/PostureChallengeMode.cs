namespace QuataNia.Enums.Cards
{
    /// <summary>
    /// Screen of the posture challenge.
    /// </summary>
    public enum PostureChallengeMode
    {
        Calibrated,
        ActiveChallenge,
        FinishResult
    }
}
