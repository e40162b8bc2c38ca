namespace QuataNia.Enums.Cards
{
    /// <summary>
    /// What the countdown of a challenge card is counting down to.
    /// </summary>
    public enum CountdownMode
    {
        Inactive,
        Calibration,
        PostureChallenge
    }
}
