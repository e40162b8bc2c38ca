namespace QuataNia
{
    /// <summary>
    /// App-wide constants (imported with using static).
    /// </summary>
    public static class Constants
    {
    }
}
