/*
 * Opens the system details screen for this app, where its permissions can be changed, by starting
 * an intent whose package: URI carries the app's package name.
 */
using Android.Content;
using Android.Net;
using Xamarin.Forms;

[assembly: Xamarin.Forms.Dependency(typeof(QuataNia.Droid.Services.PemissionSettingsOpener))]
namespace QuataNia.Droid.Services
{
    public class PemissionSettingsOpener : QuataNia.Common.IPermissionSettingOpener
    {
        public void OpenPermissionSettings()
		{
			var intent = new Intent();
            intent.SetAction("android.settings.APPLICATION_DETAILS_SETTINGS");
            var uri = Uri.FromParts("package",Forms.Context.PackageName, null);
            intent.SetData(uri);
            Forms.Context.StartActivity(intent);
        }
    }
}
