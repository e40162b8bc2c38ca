/*
 * Contract for free device space as a long and the default font family name.
 */
namespace QuataNia.Services.Interfaces
{
    public interface IDeviceInfoService
    {
        long GetAvailableDeviceSpace();

        string GetDefaultFontFamilyName();
    }
}
