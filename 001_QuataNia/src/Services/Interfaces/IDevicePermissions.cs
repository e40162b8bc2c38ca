using System.Threading.Tasks;
using Xamarin.Essentials;

namespace QuataNia.Services.Interfaces
{
    /// <summary>
    /// The permission the platform needs before the app may scan for and connect to the clip.
    /// </summary>
    public interface IDevicePermissions
    {
        Task<PermissionStatus> CheckBluetoothPermission();

        Task<PermissionStatus> RequestBluetoothPermission();
    }
}
