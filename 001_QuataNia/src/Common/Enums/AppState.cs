namespace QuataNia.Common.Enums
{
    /// <summary>
    /// Life-cycle change of the app that IAppState reports.
    /// </summary>
    public enum AppState
    {
        Sleep
    }
}
