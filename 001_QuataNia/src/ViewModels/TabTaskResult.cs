namespace QuataNia.ViewModels
{
    /// <summary>
    /// Result of a tab task.
    /// </summary>
    public enum TabTaskResult
    {
        Tapped
    }
}
