namespace QuataNia.Enums
{
    /// <summary>
    /// Names of the background jobs that ISimpleJobService starts and stops.
    /// </summary>
    public enum SimpleJobNames
    {
        /// <summary>Reads the clip's event log, keeps its entries and uploads them.</summary>
        SyncStatistic,
    }
}
