namespace QuataNia.Services
{
    /// <summary>
    /// Popup that the firmware updater asks the updates page to show.
    /// </summary>
    public enum UpdateClipPopupType
    {
        /// <summary>OADClipNotConnectedPopup: no clip to check or to update.</summary>
        ClipNotConnected,

        /// <summary>FirmwareUpdatePopup: a newer firmware is there; its button starts the update.</summary>
        UpdateAvailable,

        /// <summary>FirmwareUpdateSuccessPopup: the clip came back on the new firmware.</summary>
        UpdateSuccess,
    }
}
