namespace QuataNia.Common.Enums
{
    /// <summary>
    /// Where a video is played from: a full URI or a file bundled with the app.
    /// </summary>
    public enum VideoSourceType
    {
        FullUri,
        Local
    }
}
