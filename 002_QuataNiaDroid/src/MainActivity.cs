/*
 * Hosts the Xamarin.Forms app as the single launcher activity. OnCreate first sets up the plugins
 * (current-activity tracking, Essentials, popups, dialogs, image caching, carousel, animation). It
 * then adjusts the window depending on whether the screen has a notch, builds an Autofac
 * registration of platform services, passes it to App through LoadApplication, and stores the
 * status bar height. Back presses go to open popups first, and permission results are forwarded to
 * both permission libraries. A nested helper can resize the content view whenever the visible
 * window area changes, for example when the keyboard opens.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using FFImageLoading.Forms.Platform;
using Forms9Patch.Droid;
using PanCardView.Droid;
using Plugin.CurrentActivity;
using Plugin.Permissions;
using Plugin.Toasts;
using Rg.Plugins.Popup;
using Xamarin.Essentials;
using Xamarin.Forms.Platform.Android;

using Autofac;
using AndroidX.AppCompat.Widget;
using Xamarin.Forms;
using Acr.UserDialogs;
using System;
using Lottie.Forms.Droid;
using Java.Interop;
using Android.Content.Res;
using Android.Widget;
using Content = Android.Content;
using QuataNia.Services.Interfaces;
using QuataNia.Services.Device;
using QuataNia.Droid.Services;
using QuataNia.Services.Configuration;
using QuataNia.Repositories.Domain;
using QuataNia.GlobalVariables;
using QuataNia.Localization;

namespace QuataNia.Droid
{
    /// <summary>
    /// SingleTask keeps one instance, which ExternalEntryActivity reuses. The listed configuration
    /// changes (size, orientation, dark mode, layout) are handled without recreating the activity,
    /// so Forms is not restarted on rotation.
    /// </summary>
    [Activity(Label = "NorbeTia",
        Icon = "@mipmap/8senseLogo",
        RoundIcon = "@mipmap/8senseLogo",
        Theme = "@style/MainTheme",
        MainLauncher = true,
        LaunchMode = LaunchMode.SingleTask,
        ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.UiMode | ConfigChanges.ScreenLayout | ConfigChanges.SmallestScreenSize)]
    public class MainActivity : FormsAppCompatActivity
    {
        //Droid helper to move Layout Messaging up when showing keyboard
        //############################################
        public class AndroidBug5497WorkaroundForXamarinAndroid
        {
            // For more information, see https://code.google.com/p/android/issues/detail?id=5497
            // To use this class, simply invoke assistActivity() on an Activity that already has its content view set.

            private global::Android.Views.View mChildOfContent;
            /// <summary>
            /// Starts at 0, so the first layout pass always counts as a change.
            /// </summary>
            private int usableHeightPrevious;
            private FrameLayout.LayoutParams frameLayoutParams;

            /// <summary>
            /// The activity's content view must already be set. The constructor takes the first
            /// child of android.R.id.content and casts its layout params to
            /// FrameLayout.LayoutParams.
            /// </summary>
            public static void assistActivity(Activity activity)
            {
                new AndroidBug5497WorkaroundForXamarinAndroid(activity);
            }

            private AndroidBug5497WorkaroundForXamarinAndroid(Activity activity)
            {
                FrameLayout content = (FrameLayout)activity.FindViewById(global::Android.Resource.Id.Content);
                mChildOfContent = content.GetChildAt(0);
                // The subscription captures this instance, so the object created and dropped in
                // assistActivity stays alive and keeps reacting to layout changes.
                mChildOfContent.ViewTreeObserver.GlobalLayout += (sender, e) => PossiblyResizeChildOfContent();
                frameLayoutParams = (FrameLayout.LayoutParams)mChildOfContent.LayoutParameters;
            }

            private void PossiblyResizeChildOfContent()
            {
                int usableHeightNow = ComputeUsableHeight();
                if (usableHeightNow != usableHeightPrevious)
                {
                    // On API 23, once a height has been recorded, that earlier height is reused,
                    // so the content view stops following later changes.
                    if (Build.VERSION.SdkInt == BuildVersionCodes.M && usableHeightPrevious > 0) //Alcatel 1X Android 8.1 has an weird behavor, removing condition will push main controls out of scrollview
                        usableHeightNow = usableHeightPrevious;

                    int usableHeightSansKeyboard = mChildOfContent.RootView.Height;
                    // The difference cancels out, so the new height equals usableHeightNow. For
                    // example, a root of 2000 px and a visible area of 1200 px give 2000 - 800 =
                    // 1200.
                    int heightDifference = usableHeightSansKeyboard - usableHeightNow;
                    frameLayoutParams.Height = usableHeightSansKeyboard - heightDifference;

                    mChildOfContent.RequestLayout();
                    usableHeightPrevious = usableHeightNow;
                }

                //Alcatel 1X Android 8.1 need the following code to work (was previously ok without), or whole view will be pushed down, including the previously shown controls
                frameLayoutParams.Height = usableHeightNow;
                mChildOfContent.RequestLayout();
            }

            private int ComputeUsableHeight()
            {
                global::Android.Graphics.Rect r = new global::Android.Graphics.Rect();
                mChildOfContent.GetWindowVisibleDisplayFrame(r);
                
                // Below Lollipop and from API 27 on, the height is the visible frame's height. In
                // between, Bottom alone is used, which also counts any area above Top. For a frame
                // with Top 60 and Bottom 1200, that is 1140 versus 1200.
                if (Build.VERSION.SdkInt < BuildVersionCodes.L || Build.VERSION.SdkInt >= BuildVersionCodes.OMr1) 
                {
                    return (r.Bottom - r.Top);
                }
                else
                {
                    return r.Bottom;
                }
            }
        }

        /// <summary>
        /// Assigned at the end of OnCreate. It stays 0 if the system dimension is not found.
        /// </summary>
        public static int StatusBarHeight;

        /// <summary>
        /// Static references set in each OnCreate, so they always point to the most recently
        /// created activity's assets and window.
        /// </summary>
        public static AssetManager AssetManager { get; set; }

        public static Window AndroidWindow { get; set; }

        /// <summary>
        /// Order matters here: the tab bar and toolbar layouts are set before base.OnCreate,
        /// Forms.Init runs before the renderers are initialised, and LoadApplication comes after
        /// the window setup.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            //Required so that FAB will be rendered in the bottom tab
            TabLayoutResource = Resource.Layout.Tabbar;
            ToolbarResource = Resource.Layout.Toolbar;

            //Required to initialize Forms Plugins
            CrossCurrentActivity.Current.Init(this, bundle);
            base.OnCreate(bundle);
            // Essentials needs this initialisation to track the activity and to receive the
            // permission results forwarded in OnRequestPermissionsResult.
            Xamarin.Essentials.Platform.Init(this, bundle);
            Popup.Init(this, bundle);

            //Embed FormsApp in MainActivity
            global::Xamarin.Forms.Forms.SetFlags("FastRenderers_Experimental");
            // Forms flags only take effect when they are set before Forms.Init.
            global::Xamarin.Forms.Forms.SetFlags("IndicatorView_Experimental");
            global::Xamarin.Forms.Forms.Init(this, bundle);
            UserDialogs.Init(this);

            CardsViewRenderer.Preserve();

            Settings.Initialize(this);
            // Makes the toast notifier available through DependencyService.Get.
            DependencyService.Register<ToastNotification>();

            AssetManager = Assets;
            AndroidWindow = Window;

            CarouselView.FormsPlugin.Android.CarouselViewRenderer.Init();
            CachedImageRenderer.Init(true);

            CrossCurrentActivity.Current.Init(this, bundle);

            var config = new FFImageLoading.Config.Configuration()
            {
                VerboseLogging = false,
                VerbosePerformanceLogging = false,
                VerboseMemoryCacheLogging = false,
                VerboseLoadingCancelledLogging = false
            };
            // Applies a configuration with every verbose logging category turned off to the shared
            // image service.
            FFImageLoading.ImageService.Instance.Initialize(config);

            //must be set to avoid low bottom padding of detail pages (android 11 bug)  (https://github.com/xamarin/Xamarin.Forms/issues/11821)
            if ((int)Build.VERSION.SdkInt >= 28)
                Window.Attributes.LayoutInDisplayCutoutMode = LayoutInDisplayCutoutMode.Default;

            // AdjustResize shrinks the window while the soft keyboard is shown, so the layout
            // reflows above it.
            Window.SetSoftInputMode(SoftInput.AdjustResize);
            Window.AddFlags(WindowManagerFlags.HardwareAccelerated); //eliminates low "refresh rate" preview on android 11 (maybe add glowBackground streamline=adjust

            var windowService = new QuataNia.Droid.Services.WindowService();
            var hasNotch = windowService.HasNotch();

            // Notched screens draw the app under a transparent status bar; other screens hide the
            // status bar with the Fullscreen flag.
            if (hasNotch)
            {
                // transparent status bar
                var uiOptions = (int)Window.DecorView.SystemUiVisibility;

                // LayoutStable and LayoutFullscreen let content extend behind the status bar while
                // keeping insets stable. LightStatusBar draws dark icons for light backgrounds.
                uiOptions |= (int)SystemUiFlags.LayoutStable;
                uiOptions |= (int)SystemUiFlags.LayoutFullscreen;
                uiOptions |= (int)SystemUiFlags.LightStatusBar;

                Window.DecorView.SystemUiVisibility = (StatusBarVisibility)uiOptions;
                // TranslucentStatus has to be cleared and DrawsSystemBarBackgrounds set for the
                // status bar colour below to be applied.
                Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
                Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);

                global::Android.Graphics.Color transparent = global::Android.Graphics.Color.Transparent;
                Window.SetStatusBarColor(transparent);
            }
            else
            {
                Window.AddFlags(WindowManagerFlags.Fullscreen);
                Window.ClearFlags(WindowManagerFlags.ForceNotFullscreen);
            }

            AnimationViewRenderer.Init();

            // The container builder is passed to App without being built here.
            var builder = RegisterTypes();
            LoadApplication(new QuataNia.App(builder));

            // This runs after LoadApplication, so on first launch code that runs while App is
            // being constructed still reads 0.
            StatusBarHeight = GetStatusBarHeight();
        }

        private ContainerBuilder RegisterTypes()
        {
            //For DependencyInjection on ViewModels with .ctor
            var builder = new ContainerBuilder();
            // Every service is registered as a single instance, so each resolve from the container
            // returns the same object.
            builder.RegisterType<FileService>().As<IFileService>().SingleInstance();
            builder.RegisterType<QuataNia.Droid.Services.ApplicationInfo>().As<IApplicationInfo>().SingleInstance();
            builder.RegisterType<NLogLogger>().As<ILogger>().SingleInstance();
            builder.RegisterType<OrientationService>().As<IOrientationService>().SingleInstance();
            builder.RegisterType<DeviceInfoService>().As<IDeviceInfoService>().SingleInstance();

            return builder;
        }

        /// <summary>
        /// SendBackPressed receives base.OnBackPressed as the action to run when no popup takes the
        /// press. When it returns true and popups are open, the top popup is closed instead.
        /// </summary>
        public override async void OnBackPressed()
        {
            //File IconView Pop Support  
            if (Rg.Plugins.Popup.Popup.SendBackPressed(() =>
            {
                base.OnBackPressed();
            }) && Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Count > 0)
            {
                await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync();
            }
        }

        //Workaround für https://github.com/xamarin/Xamarin.Forms/issues/10499
        public int GetStatusBarHeight()
        {
            var result = 0;
            // Looks up the platform's own status_bar_height dimension. GetIdentifier returns 0
            // when it is missing, which leaves the result at 0.
            int resourceId = Resources.GetIdentifier("status_bar_height", "dimen", "android");
            if (resourceId > 0)
            {
                // The value is in physical pixels, not density-independent units.
                result = Resources.GetDimensionPixelSize(resourceId);
            }
            return result;
        }

        //Temporary Fix for https://github.com/xamarin/Xamarin.Forms/issues/9476
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            //Required for Toasts
            Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            // Every result is passed to both Essentials and Plugin.Permissions, so pending
            // requests made through either library can complete.
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            //Required for cross platform permissions to request async (PoPo)
            PermissionsImplementation.Current.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        /// <summary>
        /// Export exposes the method to Java under the name TranslateItem, and it returns
        /// TranslationService's translation of value.
        /// </summary>
        [Export("TranslateItem")]
        public string TranslateItem(string value)
        {
            return QuataNia.Localization.TranslationService.Translate(value);
        }
    }
}
