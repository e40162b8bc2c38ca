namespace QuataNia.Controls
{
    /// <summary>
    /// Shape cut out of the overlay.
    /// </summary>
    public enum OverlayShape
    {
        CircleCoach,
        Hub,
        Logo,
        Racesetup,
        FrameUI
    }
}
