/*
 * Locks the current activity to portrait, or to landscape in either direction as the sensor and
 * the user's rotation setting allow.
 */
using Android.Content.PM;
using Plugin.CurrentActivity;
using QuataNia.Services.Interfaces;

namespace QuataNia.Droid.Services
{
    public class OrientationService : IOrientationService
    {
        public void RotateToLandscape()
        {
            CrossCurrentActivity.Current.Activity.RequestedOrientation = ScreenOrientation.UserLandscape;
        }

        public void RotateToPortrait()
        {
            CrossCurrentActivity.Current.Activity.RequestedOrientation = ScreenOrientation.Portrait;
        }
    }
}
