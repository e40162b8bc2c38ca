namespace QuataNia.Enums
{
    /// <summary>
    /// Biofeedback setting of the clip.
    /// </summary>
    public enum BioFeedbackMode
    {
        Off,
        Posture,
        Motion
    }
}
