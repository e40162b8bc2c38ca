namespace QuataNia.Enums
{
    /// <summary>
    /// State of a firmware update over the air, in the order an update passes them; the failed states are also
    /// reported on IFirmwareUpdater.WhenUpdateFailed.
    /// </summary>
    public enum OADState
    {
        Idle,
        Checking,
        UpToDate,
        UpdateAvailable,
        Downloading,
        Downloaded,
        Uploading,
        ClipRestarting,
        ClipReconnecting,
        Finished,
        ClipNotConnected,
        DownloadFailed,
        UploadFailed,
        ReconnectFailed,
    }
}
