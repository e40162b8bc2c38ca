namespace QuataNia.Enums
{
    /// <summary>
    /// Mood shown for the office fitness of a day.
    /// </summary>
    public enum OfficeFitnessScore
    {
        confident,
        empowered,
        tired
    }
}
