namespace QuataNia.Common
{
    /// <summary>
    /// Opens the platform's settings page for the app's permissions.
    /// </summary>
    public interface IPermissionSettingOpener
    {
    }
}
