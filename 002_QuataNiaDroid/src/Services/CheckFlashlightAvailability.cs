/*
 * Reports whether the device declares the camera flash feature. It asks the current activity's
 * package manager, so an activity must be available.
 */
using Plugin.CurrentActivity;
using QuataNia.Services.Interfaces;

[assembly: Xamarin.Forms.Dependency(typeof(QuataNia.Droid.Services.CheckFlashlightAvailability))]
namespace QuataNia.Droid.Services
{
    public class CheckFlashlightAvailability : ICheckFlashlightAvailability
    {
        public bool IsFlashlightAvailable()
        {
            var packageManager = CrossCurrentActivity.Current.Activity.PackageManager;
            return packageManager.HasSystemFeature(Android.Content.PM.PackageManager.FeatureCameraFlash);
        }
    }
}
