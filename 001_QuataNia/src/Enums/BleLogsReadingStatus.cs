namespace QuataNia.Enums
{
    /// <summary>
    /// Progress of reading the clip's event logs over BLE.
    /// </summary>
    public enum BleLogsReadingStatus
    {
    }
}
