namespace QuataNia.Enums.Cards
{
    /// <summary>
    /// Screen of a sensor challenge.
    /// </summary>
    public enum CommonChallengeMode
    {
        Calibrated,
        ActiveChallenge,
        FinishResult
    }
}
