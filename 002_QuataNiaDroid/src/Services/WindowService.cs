/*
 * Controls window features of the current activity: keeping the screen on, coloring the navigation
 * bar, and detecting a notch by status bar height. Window changes are posted to the main thread.
 * HasNotch runs on the calling thread, and StatusBarStyleManager uses it to decide whether to
 * apply its styling.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Plugin.CurrentActivity;
using QuataNia.Services.Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.Dependency(typeof(QuataNia.Droid.Services.WindowService))]
namespace QuataNia.Droid.Services
{
    public class WindowService : IWindowService
    {
        public void KeepScreenOn(bool state)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                if (state)
                    CrossCurrentActivity.Current.Activity.Window.AddFlags(WindowManagerFlags.KeepScreenOn);
                else
                    CrossCurrentActivity.Current.Activity.Window.ClearFlags(WindowManagerFlags.KeepScreenOn);
            });
        }

        public void SetWindowNavigationBarColor(Color color, bool isLightNavigationBar = true)
        {
            if ((int)Build.VERSION.SdkInt < 21) return;

            Device.BeginInvokeOnMainThread(() =>
            {
                var window = CrossCurrentActivity.Current.Activity.Window;
                window.SetNavigationBarColor(color.ToAndroid());

                if (isLightNavigationBar)
                {
                    // Above API 26, dark navigation icons come from the LightNavigationBar flag.
                    // It is assigned, so it replaces other visibility flags such as
                    // LightStatusBar. On API 26 and below, the bar is made translucent instead.
                    if ((int)Build.VERSION.SdkInt > 26)
                        window.DecorView.SystemUiVisibility = (StatusBarVisibility)SystemUiFlags.LightNavigationBar;
                    else
                        window.SetFlags(WindowManagerFlags.TranslucentNavigation, WindowManagerFlags.TranslucentNavigation);
                }
                else
                {
                    // Undoes the light branch: it clears translucency on older levels and resets
                    // the visibility flags to Visible (0) on newer ones.
                    if ((int)Build.VERSION.SdkInt <= 26)
                        window.ClearFlags(WindowManagerFlags.TranslucentNavigation);
                    else
                        window.DecorView.SystemUiVisibility = (StatusBarVisibility)SystemUiFlags.Visible;
                }
            });
        }

        public bool HasNotch()
        {
            int statusBarHeight = 0;
            Context context = CrossCurrentActivity.Current.AppContext;
            int resId = context.Resources.GetIdentifier("status_bar_height", "dimen", "android");
            if (resId > 0)
            {
                statusBarHeight = context.Resources.GetDimensionPixelSize(resId);
            }

            // Reports a notch when the status bar is taller than 24 dp. At 480 dpi that limit is
            // 24 × 3 = 72 px, so an 84 px bar returns true. If the dimension is not found, the
            // height stays 0 and the result is false.
            var statusHeightDp = ConvertDpToPixel(24);
            if (statusBarHeight > statusHeightDp)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        int ConvertDpToPixel(float dp)
        {
            DisplayMetrics metrics = CrossCurrentActivity.Current.AppContext.Resources.DisplayMetrics;
            // DensityDpi is divided by the 160 dpi baseline and the product is rounded, so 24 dp
            // at 420 dpi gives 24 × 2.625 = 63 px.
            return (int)Math.Round(dp * ((int)metrics.DensityDpi / 160f));
        }
    }
}
