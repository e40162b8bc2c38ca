/*
 * Android implementation of IApplicationInfo. It reads the package name, version name and version
 * code from the current activity's package manager, checks cellular data through the telephony
 * service, and returns the system font scale. The two version getters look up the package through
 * GetAppName, so all three need a current activity.
 */
using Android.Content.PM;
using Android.Telephony;
using Plugin.CurrentActivity;
using System;
using QuataNia.Droid.Services;
using QuataNia.Services.Interfaces;

[assembly: Xamarin.Forms.Dependency(typeof(QuataNia.Droid.Services.ApplicationInfo))]
namespace QuataNia.Droid.Services
{
    public class ApplicationInfo : IApplicationInfo
    {
        public string GetAppName()
        {
            // Returns the package name, not the display label.
            return CrossCurrentActivity.Current.Activity.PackageName;
        }

        public string GetAppVersion()
        {
            return CrossCurrentActivity.Current.Activity.PackageManager.GetPackageInfo(GetAppName(), 0).VersionName;
        }

        public int GetAppBuildNumber()
        {
            return CrossCurrentActivity.Current.Activity.PackageManager.GetPackageInfo(GetAppName(), 0).VersionCode;
        }

        public bool IsCellularDataAllowed()
        {
            // Delegates to IsMobileDataEnabled, so it reports the current data connection state,
            // not a user setting.
            return IsMobileDataEnabled();
        }

        public bool IsMobileDataEnabled()
        {
            // Returns true only when the SIM is ready and the data state is Connected or
            // Connecting. An absent SIM, any other data state, or any exception gives false.
            bool state = false;
            try
            {
                TelephonyManager telephonyManager = (TelephonyManager)Android.App.Application.Context.GetSystemService(Android.Content.Context.TelephonyService);
                if (telephonyManager.SimState != SimState.Ready)
                    state = false;
                else
                {
                    DataConnectionStatus dataStatus = telephonyManager.DataState;

                    if (dataStatus == DataConnectionStatus.Connected || dataStatus == DataConnectionStatus.Connecting)
                        state = true;
                    else
                        state = false;
                }
            }
            catch (Exception)
            {
                state = false;
            }
            return state;
        }

        public float GetSystemFontScale()
        {
            return Android.Content.Res.Resources.System.Configuration.FontScale;
        }
    }
}
