/*
 * Plays the Video element's Source in a native VideoView inside a black FrameLayout, with a
 * centered indeterminate spinner and a MediaController. On attach, and on every later Source
 * change, SetVideoView builds a new view tree and makes it the native control. SetupSource then
 * loads the URI or path chosen by SourceType. The renderer is its own MediaPlayer listener:
 * preparing starts playback, info events show or hide the spinner while buffering, and errors are
 * logged. The status bar is hidden while an element is attached and restored on detach, through
 * the current activity's decor view.
 */
using Android.Content;
using Android.Media;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using QuataNia.Controls;
using QuataNia.Droid.Renderers;
using Plugin.CurrentActivity;
using System.ComponentModel;
using Net = Android.Net;
using xf = Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
// QuataNia.Controls also has a VideoView (the iOS one); the player here is Android's.
using VideoView = Android.Widget.VideoView;

[assembly: xf.ExportRenderer(typeof(Video), typeof(NewVideoRender))]
namespace QuataNia.Droid.Renderers
{
    public class NewVideoRender : ViewRenderer<Video, FrameLayout>, MediaPlayer.IOnPreparedListener, MediaPlayer.IOnErrorListener, MediaPlayer.IOnInfoListener
    {
        /// <summary>
        /// These fields point at the views built by the latest SetVideoView call and are replaced
        /// each time it runs.
        /// </summary>
        private MediaController mediaController;
        private VideoView videoView;

        private FrameLayout rootViewGroup;
        private ProgressBar progressBar;

        private Video CurrentElement
        {
            get { return Element; }
        }
        public NewVideoRender(Context context) : base(context)
        {

        }

        protected override void OnElementChanged(ElementChangedEventArgs<Video> e)
        {
            base.OnElementChanged(e);

            // Once the native control exists, element changes that detach nothing skip the status
            // bar and disposal steps below. The native view is built on attach or on a Source change.
            if (Control is not null && e.OldElement is null)
                return;

            // On detach the status bar flags are restored and the controller and video view are
            // disposed.
            if (e.OldElement is not null)
            {
                ShowStatusBar();
                mediaController?.Dispose();
                videoView?.Dispose();
            }

            if (e.NewElement is not null)
            {
                HideStatusBar();

                // With an empty Source no native view is built, so nothing is shown until Source
                // is set.
                if (!string.IsNullOrEmpty(e.NewElement.Source))
                {
                    SetVideoView();

                    SetupSource();
                }
            }
        }

        private void SetupSource()
        {
            // FullUri sources are parsed as an Android Uri and Local sources are passed as a file
            // path; any other SourceType loads nothing.
            if (CurrentElement.SourceType == Common.Enums.VideoSourceType.FullUri)
            {
                videoView?.SetVideoURI(Net.Uri.Parse(CurrentElement.Source));
            }
            else if (CurrentElement.SourceType == Common.Enums.VideoSourceType.Local)
            {
                videoView?.SetVideoPath(CurrentElement.Source);
            }
        }

        /// <summary>
        /// Resolved through the current activity from the CurrentActivity plugin, so it needs an
        /// activity to be present.
        /// </summary>
        private View DecorView
        {
            get
            {
                return CrossCurrentActivity.Current.Activity.Window.DecorView;
            }
        }

        private void SetStatusBarVisibility(StatusBarVisibility statusBarVisibility)
        {
            DecorView.SystemUiVisibility = statusBarVisibility;
        }

        private int GetStatusBarVisibilityInfo()
        {
            return (int)DecorView.SystemUiVisibility;
        }

        private void HideStatusBar()
        {
            // Assigning only Fullscreen replaces every other system UI flag rather than adding one
            // to them.
            SetStatusBarVisibility((StatusBarVisibility)SystemUiFlags.Fullscreen);
        }

        private void ShowStatusBar()
        {
            // Puts back the stable, hide-navigation and fullscreen layout flags while clearing
            // Fullscreen, so the status bar shows again.
            SetStatusBarVisibility((StatusBarVisibility)(SystemUiFlags.LayoutStable | SystemUiFlags.LayoutHideNavigation | SystemUiFlags.LayoutFullscreen));
        }

        private void SetVideoView()
        {
            if (CurrentElement is not null)
            {
                rootViewGroup = new FrameLayout(Context)
                {
                    LayoutParameters = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent)
                };

                rootViewGroup.SetBackgroundColor(Android.Graphics.Color.Black);

                videoView = new VideoView(Context)
                {
                    Focusable = true
                };

                // Places the video surface in the media overlay layer so it draws above other
                // surfaces in the window.
                videoView.SetZOrderMediaOverlay(true);

                SetupVideoViewSize();

                mediaController = new MediaController(Context);

                videoView.RequestFocus();

                // The renderer itself receives the prepared and error callbacks, which start
                // playback and log failures.
                videoView.SetOnPreparedListener(this);
                videoView.SetOnErrorListener(this);

                videoView.SetMediaController(mediaController);

                rootViewGroup.AddView(videoView);

                // The large spinner style is looked up by name in the platform's "android"
                // package.
                progressBar = new ProgressBar(Context, null, GetSystemResource("progressBarStyleLarge", "attr"))
                {
                    Indeterminate = true
                };

                SetupProgressBarSize();

                rootViewGroup.AddView(progressBar);


                // The new root replaces the native control, which is how a Source change swaps in
                // a fresh player view.
                SetNativeControl(rootViewGroup);
                rootViewGroup.RequestFocus();
            }
        }

        private int GetSystemResource(string forName, string forType)
        {
            return CrossCurrentActivity.Current.Activity.Resources.GetIdentifier(forName, forType, "android");
        }

        private void SetupProgressBarSize()
        {
            var layoutParams = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent)
            {
                Gravity = GravityFlags.Center
            };

            progressBar.LayoutParameters = layoutParams;
        }

        private void SetupVideoViewSize()
        {
            FrameLayout.LayoutParams layoutParams = new FrameLayout.LayoutParams(
            ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent)
            {
                Gravity = GravityFlags.Fill
            };

            // GetIdentifier returns 0 when the resource is missing, and then no top margin is
            // applied.
            var dimen = GetSystemResource("status_bar_height", "dimen");

            if (dimen > 0)
            {
                // The cast happens before the division, so integer division follows. A dimension
                // of 75.0 px gives 75 / 2 = 37 px of top margin.
                var statusBarHeight = (int)CrossCurrentActivity.Current.Activity.Resources.GetDimension(dimen) / 2;
                layoutParams.SetMargins(0, statusBarHeight, 0, 0);
            }

            videoView.LayoutParameters = layoutParams;
        }

        public void OnPrepared(MediaPlayer mp)
        {
            // The info listener is attached here, after preparation, so buffering events can reach
            // OnInfo.
            mp.SetOnInfoListener(this);

            videoView.Start();
        }

        /// <summary>
        /// Returning false reports the error as not handled, so the player's default handling still
        /// follows.
        /// </summary>
        public bool OnError(MediaPlayer mp, MediaError what, int extra)
        {
            Android.Util.Log.Error("AndroidVideoView", string.Format("Error: {0}, extra: {1}", what, extra));

            return false;
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a non-empty Source change rebuilds the views and reloads the source; other
            // properties are ignored here.
            if (e.PropertyName == Video.SourceProperty.PropertyName
                && CurrentElement is not null
                && !string.IsNullOrEmpty(CurrentElement.Source))
            {
                SetVideoView();

                SetupSource();
            }
        }

        public bool OnInfo(MediaPlayer mp, [GeneratedEnum] MediaInfo what, int extra)
        {
            // Buffering start shows the spinner; rendering start or buffering end hides it. The
            // false return leaves other info handling to the player.
            switch (what)
            {
                case MediaInfo.BufferingStart:
                    progressBar.Visibility = ViewStates.Visible;
                    break;
                case MediaInfo.VideoRenderingStart:
                case MediaInfo.BufferingEnd:
                    progressBar.Visibility = ViewStates.Gone;
                    break;
            }

            return false;
        }
    }
}
