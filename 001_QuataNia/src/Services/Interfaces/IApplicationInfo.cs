/*
 * Contract for app name, version, build number, cellular-data permission and system font scale.
 */
namespace QuataNia.Services.Interfaces
{
    public interface IApplicationInfo
    {
        string GetAppName();

        string GetAppVersion();

        int GetAppBuildNumber();

        bool IsCellularDataAllowed();

        float GetSystemFontScale();
    }
}
