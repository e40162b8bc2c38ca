namespace QuataNia.Common.Enums
{
    /// <summary>
    /// Where an analytics event was raised from (imported with using static).
    /// </summary>
    public static class AnalyticsEventSource
    {
    }
}
