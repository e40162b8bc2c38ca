namespace QuataNia.Enums.Cards
{
    /// <summary>
    /// Screen of the back mobilisation challenge.
    /// </summary>
    public enum BackMobilisationChallengeMode
    {
        Calibrated,
        ActiveChallenge,
        FinishResult
    }
}
