namespace QuataNia.Enums
{
    /// <summary>
    /// Strength of the clip's vibration.
    /// </summary>
    public enum VibrationIntensity
    {
        Low,
        Medium,
        High
    }
}
