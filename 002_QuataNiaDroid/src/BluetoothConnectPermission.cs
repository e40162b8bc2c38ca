/*
 * Defines a custom Xamarin.Essentials permission that requests Android's Bluetooth scan and
 * Bluetooth connect runtime permissions together, as a single permission.
 */
using System.Collections.Generic;
using static Xamarin.Essentials.Permissions;

internal class BluetoothConnectPermission : BasePlatformPermission
{
    public override (string androidPermission, bool isRuntime)[] RequiredPermissions =>
        new List<(string androidPermission, bool isRuntime)>
        {
            (Android.Manifest.Permission.BluetoothScan, true),
            (Android.Manifest.Permission.BluetoothConnect, true)
        }.ToArray();
}
