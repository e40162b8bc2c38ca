namespace QuataNia.Enums
{
    /// <summary>
    /// Kinds of cached server data that may need a refresh.
    /// </summary>
    public enum CachedDataType
    {
        Devices,
        Exercises
    }
}
