namespace QuataNia.Enums.Cards
{
    /// <summary>
    /// What the coach asks for during a back mobilisation challenge.
    /// </summary>
    public enum BackMobilisationCoachMode
    {
        Calibrating,
        StretchRight,
        LeanBackward
    }
}
