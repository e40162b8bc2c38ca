// Stand-in for the Xamarin.Essentials package (whose served build throws on this platform): the phone's display,
// its network profile and its permission dialog.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Plugin.Connectivity;

namespace Xamarin.Essentials
{
    public enum ConnectionProfile
    {
        Cellular,
        WiFi,
    }

    public static class Connectivity
    {
        // The phone is on WiFi, or on mobile data, whenever the network is on (see CrossConnectivity.SetConnected).
        public static IEnumerable<ConnectionProfile> ConnectionProfiles => !CrossConnectivity.Current.IsConnected
            ? Array.Empty<ConnectionProfile>() : new[] { CrossConnectivity.Cellular ? ConnectionProfile.Cellular : ConnectionProfile.WiFi };
    }

    public readonly struct DisplayInfo
    {
        public DisplayInfo(double width, double height, double density)
        {
            Width = width;
            Height = height;
            Density = density;
        }

        public double Width { get; }

        public double Height { get; }

        public double Density { get; }
    }

    public static class DeviceDisplay
    {
        // The phone's screen in pixels; the phone may set its own.
        public static DisplayInfo MainDisplayInfo { get; set; } = new DisplayInfo(1080, 1920, 3);
    }

    public enum PermissionStatus
    {
        Unknown,
        Denied,
        Granted,
    }

    public static class Permissions
    {
        // What the phone's permission dialog answers (the phone's console may change it) and what it answered so
        // far, per Android permission.
        public static PermissionStatus DialogAnswer { get; set; } = PermissionStatus.Granted;

        private static readonly Dictionary<string, PermissionStatus> Answers = new Dictionary<string, PermissionStatus>();

        public static Task<PermissionStatus> CheckStatusAsync<TPermission>() where TPermission : BasePlatformPermission, new() =>
            Task.FromResult(Check(Names(new TPermission())));

        public static Task<PermissionStatus> RequestAsync<TPermission>() where TPermission : BasePlatformPermission, new() =>
            Task.FromResult(Request(Names(new TPermission())));

        internal static PermissionStatus Check(string[] androidPermissions)
        {
            lock (Answers)
                return androidPermissions.All(p => Answers.TryGetValue(p, out var s) && s == PermissionStatus.Granted)
                    ? PermissionStatus.Granted
                    : PermissionStatus.Denied;
        }

        // The dialog is shown for the permissions not granted yet.
        internal static PermissionStatus Request(string[] androidPermissions)
        {
            lock (Answers)
            {
                foreach (var permission in androidPermissions.Where(p => Check(new[] { p }) != PermissionStatus.Granted))
                    Answers[permission] = DialogAnswer;
                return Check(androidPermissions);
            }
        }

        internal static bool WasDenied(string[] androidPermissions)
        {
            lock (Answers)
                return androidPermissions.Any(p => Answers.TryGetValue(p, out var s) && s == PermissionStatus.Denied);
        }

        private static string[] Names(BasePlatformPermission permission) =>
            permission.RequiredPermissions.Where(p => p.isRuntime).Select(p => p.androidPermission).ToArray();

        public class BasePlatformPermission
        {
            public virtual (string androidPermission, bool isRuntime)[] RequiredPermissions =>
                Array.Empty<(string androidPermission, bool isRuntime)>();
        }

        public class LocationWhenInUse : BasePlatformPermission
        {
            public override (string androidPermission, bool isRuntime)[] RequiredPermissions => new[]
            {
                ("android.permission.ACCESS_COARSE_LOCATION", true),
                ("android.permission.ACCESS_FINE_LOCATION", true),
            };
        }
    }

    // The Android entry points MainActivity calls. They are generic so that this stand-in needs no Android types:
    // the activity, bundle and grant results of the Android stand-in fit.
    public static class Platform
    {
        // Nothing here needs the activity.
        public static void Init<TActivity, TBundle>(TActivity activity, TBundle bundle)
        {
        }

        // The phone's dialog answers at once (Permissions.DialogAnswer), so no request waits for this result.
        public static void OnRequestPermissionsResult<TResult>(int requestCode, string[] permissions, TResult[] grantResults)
        {
        }
    }
}
