namespace QuataNia.Enums
{
    /// <summary>
    /// How the clip signals the wearer.
    /// </summary>
    public enum ActivationPattern
    {
        Hold,
        Shake
    }
}
