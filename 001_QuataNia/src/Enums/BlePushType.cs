namespace QuataNia.Enums
{
    /// <summary>
    /// Kind of push message the clip sends over BLE.
    /// </summary>
    public enum BlePushType
    {
    }
}
