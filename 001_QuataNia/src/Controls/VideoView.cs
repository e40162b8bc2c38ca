namespace QuataNia.Controls
{
    /// <summary>
    /// The iOS video of the same pages (AndroidSurfaceVideoView on Android).
    /// </summary>
    public class VideoView : Video
    {
    }
}
