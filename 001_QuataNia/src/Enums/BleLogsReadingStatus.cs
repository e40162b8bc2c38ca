namespace QuataNia.Enums
{
    /// <summary>
    /// Progress of reading the clip's event logs over BLE.
    /// </summary>
    public enum BleLogsReadingStatus
    {
        Started,
        Finished,
        /// <summary>No clip connected, or the clip did not end its log in time.</summary>
        Failed,
    }
}
