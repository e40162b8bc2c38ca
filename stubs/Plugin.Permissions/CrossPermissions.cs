// Stand-in for the Plugin.Permissions package: asks the phone's permission dialog, the one Xamarin.Essentials
// stands in for, so both see the same answers.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Plugin.Permissions.Abstractions;
using Essentials = Xamarin.Essentials;

namespace Plugin.Permissions.Abstractions
{
    public enum Permission
    {
        Camera,
        Photos,
    }

    public enum PermissionStatus
    {
        Denied,
        Granted,
    }

    public interface IPermissions
    {
        Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission);
        Task<bool> ShouldShowRequestPermissionRationaleAsync(Permission permission);
        Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions);
    }
}

namespace Plugin.Permissions
{
    public static class CrossPermissions
    {
        public static IPermissions Current => PermissionsImplementation.Current;
    }

    public class PermissionsImplementation : IPermissions
    {
        public static PermissionsImplementation Current { get; } = new PermissionsImplementation();

        public Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission) =>
            Task.FromResult(Status(Essentials.Permissions.Check(AndroidNames(permission))));

        // Android suggests explaining a permission the user has turned down before.
        public Task<bool> ShouldShowRequestPermissionRationaleAsync(Permission permission) =>
            Task.FromResult(Essentials.Permissions.WasDenied(AndroidNames(permission)));

        public Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions) =>
            Task.FromResult(permissions.Distinct().ToDictionary(p => p, p => Status(Essentials.Permissions.Request(AndroidNames(p)))));

        // Generic so that this stand-in needs no Android types; the phone's dialog answers at once, so no request
        // waits for this result.
        public void OnRequestPermissionsResult<TResult>(int requestCode, string[] permissions, TResult[] grantResults)
        {
        }

        private static PermissionStatus Status(Essentials.PermissionStatus status) =>
            status == Essentials.PermissionStatus.Granted ? PermissionStatus.Granted : PermissionStatus.Denied;

        private static string[] AndroidNames(Permission permission) => permission == Permission.Camera
            ? new[] { "android.permission.CAMERA" }
            : new[] { "android.permission.READ_EXTERNAL_STORAGE" };
    }
}
