/*
 * Implements IDevicePermissions for Android and registers it with DependencyService, choosing by
 * API level which permission stands for Bluetooth access.
 */
using Android.OS;
using QuataNia.Services.Interfaces;
using System.Threading.Tasks;
using Xamarin.Essentials;
using static Xamarin.Essentials.Permissions;

[assembly: Xamarin.Forms.Dependency(typeof(QuataNia.Droid.Services.DevicePermissions))]
namespace QuataNia.Droid.Services
{
    public class DevicePermissions : IDevicePermissions
    {
        public async Task<PermissionStatus> CheckBluetoothPermission()
        {
            // On API 30 and below, Bluetooth scanning depends on location permission, so
            // location-when-in-use is checked. From API 31 on, the scan-and-connect pair is
            // checked.
            if ((int)Build.VERSION.SdkInt <= 30)
                return await CheckStatusAsync<LocationWhenInUse>();
            else
                return await CheckStatusAsync<BluetoothConnectPermission>();
        }

        public async Task<PermissionStatus> RequestBluetoothPermission()
        {
            // Uses the same API split as the check, so a check and a request always refer to the
            // same permission.
            if ((int)Build.VERSION.SdkInt <= 30)
                return await RequestAsync<LocationWhenInUse>();
            else
                return await RequestAsync<BluetoothConnectPermission>();
        }
    }
}
