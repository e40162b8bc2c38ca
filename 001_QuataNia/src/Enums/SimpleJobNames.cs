namespace QuataNia.Enums
{
    /// <summary>
    /// Names of the background jobs that ISimpleJobService starts and stops.
    /// </summary>
    public enum SimpleJobNames
    {
    }
}
