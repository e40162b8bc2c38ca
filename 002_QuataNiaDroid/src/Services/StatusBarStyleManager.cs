/*
 * Styles and hides the Android status bar of the current activity. The two theme methods act only
 * on API 23 and later, and only when IWindowService reports a notch; they post their work to the
 * main thread. HideStatusBar and ShowStatusBar save and restore the window's layout flags through
 * a shared field.
 */
using System;
using Android.OS;
using Android.Views;
using Plugin.CurrentActivity;
using QuataNia.Services.Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.Dependency(typeof(QuataNia.Droid.Services.StatusBarStyleManager))]
namespace QuataNia.Droid.Services
{
    public class StatusBarStyleManager : IStatusBarStyleManager
    {
        /// <summary>
        /// Holds the flags captured by HideStatusBar. Before any hide it is 0, so ShowStatusBar
        /// then clears every flag. A second hide stores flags that already include Fullscreen.
        /// </summary>
        private WindowManagerFlags _originalFlags;

        public void SetDarkTheme(Color color)
        {
            if ((int)Build.VERSION.SdkInt >= 23
                && DependencyService.Get<IWindowService>().HasNotch())
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    var window = GetCurrentWindow();
                    // Clearing all visibility flags removes LightStatusBar, so the icons are drawn
                    // light over the given color.
                    window.DecorView.SystemUiVisibility = 0;

                    var c = color.ToAndroid();
                    window.SetStatusBarColor(c);
                });
            }
        }

        public void SetLightTheme(bool isGrayBackground = false)
        {
            if ((int)Build.VERSION.SdkInt >= 23
                && DependencyService.Get<IWindowService>().HasNotch())
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    var window = GetCurrentWindow();
                    // The flag is assigned, not added, so the icons turn dark and every other
                    // visibility flag is cleared.
                    window.DecorView.SystemUiVisibility = (StatusBarVisibility)SystemUiFlags.LightStatusBar;
                    if (isGrayBackground)
                    {
                        window.SetStatusBarColor(Color.FromHex("#FAFAFA").ToAndroid());
                    }
                    else
                    {
                        window.SetStatusBarColor(global::Android.Graphics.Color.Transparent);
                    }
                });
                
            }
        }

        private Window GetCurrentWindow()
        {
            Window window = CrossCurrentActivity.Current.Activity.Window;
            // The status bar color shows only when the translucent flag is off and the window
            // draws system bar backgrounds, so both theme methods get the window here.
            window.ClearFlags(WindowManagerFlags.TranslucentStatus);
            window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
            return window;
        }
        
        public void HideStatusBar()
        {
            var attrs = CrossCurrentActivity.Current.Activity.Window.Attributes;
            _originalFlags = attrs.Flags;
            attrs.Flags |= WindowManagerFlags.Fullscreen;
            CrossCurrentActivity.Current.Activity.Window.Attributes = attrs;
        }

        public void ShowStatusBar()
        {
            var attrs = CrossCurrentActivity.Current.Activity.Window.Attributes;
            attrs.Flags = _originalFlags;
            CrossCurrentActivity.Current.Activity.Window.Attributes = attrs;
        }

    }
}
