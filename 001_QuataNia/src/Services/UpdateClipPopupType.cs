namespace QuataNia.Services
{
    /// <summary>
    /// Popup that the firmware updater asks the updates page to show.
    /// </summary>
    public enum UpdateClipPopupType
    {
    }
}
