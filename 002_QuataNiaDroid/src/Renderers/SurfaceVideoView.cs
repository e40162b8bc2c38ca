/*
 * Plays the Source of an AndroidSurfaceVideoView through a MediaPlayer drawn onto a SurfaceView.
 * While an element is attached, the renderer is registered as the surface holder's callback. When
 * the surface is created the player is bound to it. When the surface is destroyed the player is
 * stopped, reset, unbound and disposed. Changes to Source, or the attach signalled by "Renderer",
 * reload the player through SetSource and start it; IsActvated starts or pauses playback.
 * isMediaPlayerDisposed records that the held player was disposed, so that SetSource creates a new
 * one.
 */
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using QuataNia.Controls;
using QuataNia.Droid.Renderers;
using Net = Android.Net;
using System;
using xf = Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: xf.ExportRenderer(typeof(AndroidSurfaceVideoView), typeof(SurfaceVideoView))]
namespace QuataNia.Droid.Renderers
{
    public class SurfaceVideoView : ViewRenderer<AndroidSurfaceVideoView, SurfaceView>, ISurfaceHolderCallback
    {
        private SurfaceView surfaceView;
        private MediaPlayer mediaPlayer;
        /// <summary>
        /// Set when Reset throws ObjectDisposedException, and cleared once a usable player accepts
        /// its Looping value.
        /// </summary>
        private bool isMediaPlayerDisposed;

        private AndroidSurfaceVideoView View
        {
            get { return Element; }
        }

        public SurfaceVideoView(Context context) : base(context)
        {
        }

        public void SurfaceChanged(ISurfaceHolder holder, [GeneratedEnum] Format format, int width, int height)
        {
        }

        public void SurfaceCreated(ISurfaceHolder holder)
        {
            SetDisplayForVideo();
        }

        /// <summary>
        /// Binding a disposed player throws. In that case the source is reloaded, which creates a
        /// new player, and that player is then bound to the surface and started.
        /// </summary>
        private void SetDisplayForVideo()
        {
            try
            {
                mediaPlayer?.SetDisplay(surfaceView.Holder);
            }
            catch (ObjectDisposedException)
            {
                SetSource();
                mediaPlayer?.SetDisplay(surfaceView.Holder);
                mediaPlayer?.Start();
            }
        }

        /// <summary>
        /// After disposal, mediaPlayer still refers to the disposed object; SetSource and
        /// SetDisplayForVideo detect this through ObjectDisposedException.
        /// </summary>
        public void SurfaceDestroyed(ISurfaceHolder holder)
        {
            mediaPlayer?.Stop();
            mediaPlayer?.Reset();
            mediaPlayer?.SetDisplay(null);
            mediaPlayer?.Dispose();
        }

        protected override void OnElementChanged(ElementChangedEventArgs<AndroidSurfaceVideoView> e)
        {
            base.OnElementChanged(e);

            // The SurfaceView is created once and reused when the renderer later gets another
            // element.
            if (Control == null) 
            {
                var frameLayoutParams = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);

                surfaceView = new SurfaceView(Context)
                {
                    LayoutParameters = frameLayoutParams
                };

                SetNativeControl(surfaceView);
            }

            // The renderer itself is the callback, so it is removed for the old element and added
            // for the new one.
            if (e.OldElement is not null)
            {
                surfaceView.Holder.RemoveCallback(this);
            }

            if (e.NewElement is not null)
            {
                surfaceView.Holder.AddCallback(this);
            }
        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            // The "Renderer" property change arrives when a renderer is attached to the element,
            // so the source loads then as well as on later Source changes.
            if (e.PropertyName == "Renderer" || e.PropertyName == Video.SourceProperty.PropertyName)
            {
                if (!String.IsNullOrEmpty(View?.Source))
                {
                    SetSource();

                    if (mediaPlayer is not null)
                    {
                        // Playback starts right after loading, whatever IsActvated currently
                        // holds.
                        ChangeVideoPlayStatus(true);
                    }
                }
            }

            if (e.PropertyName == Video.IsActvatedProperty.PropertyName)
            {
                if (View is not null && mediaPlayer is not null)
                {
                    ChangeVideoPlayStatus(View.IsActvated);
                }
            }
        }

        /// <summary>
        /// Starts only a player that is not playing and pauses only one that is, so repeated calls
        /// with the same status do nothing. Any exception thrown here is caught and ignored.
        /// </summary>
        private void ChangeVideoPlayStatus(bool toStatus)
        {
            try
            {
                if (toStatus && !this.mediaPlayer.IsPlaying)
                {
                    surfaceView.SetZOrderMediaOverlay(false);
                    mediaPlayer.Looping = View.Loop;
                    mediaPlayer?.Start();
                }

                else if (!toStatus && this.mediaPlayer.IsPlaying)
                {
                    mediaPlayer?.Pause();
                }
            }
            catch (Exception)
            {
            }
        }

        private void SetSource()
        {
            if (View is not null)
            {
                try
                {
                    // Reset returns a live player to its idle state so that a new data source can
                    // be set on it.
                    mediaPlayer?.Reset();
                }
                catch (ObjectDisposedException)
                {
                    isMediaPlayerDisposed = true;
                }

                if (View.IsFromResource)
                {
                    // The name is looked up in the app's raw resources; 0 means not found, and
                    // then nothing is loaded.
                    var resourceId = GetResource(View.Source);

                    if (resourceId != 0)
                    {
                        if (mediaPlayer == null || isMediaPlayerDisposed)
                        {
                            try
                            {
                                // MediaPlayer.Create returns a player that is already prepared, so
                                // no Prepare call follows.
                                mediaPlayer = MediaPlayer.Create(Context, resourceId);
                            }
                            catch (Exception)
                            {
                            }
                        }
                        else
                        {
                            try
                            {
                                // A reused player gets the raw resource through an
                                // android.resource URI and is prepared synchronously.
                                mediaPlayer.SetDataSource(Context, Net.Uri.Parse(GetResourcePath(View.Source)));
                                mediaPlayer.Prepare();
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }

                else
                {
                    // A non-resource Source is parsed as a URI, either into a new player or into
                    // the existing one.
                    if (mediaPlayer == null || isMediaPlayerDisposed)
                    {
                        mediaPlayer = MediaPlayer.Create(Context, Net.Uri.Parse(View.Source));
                    }
                    else
                    {
                        mediaPlayer.SetDataSource(Context, Net.Uri.Parse(View.Source));

                        mediaPlayer.Prepare();
                    }
                }

                try
                {
                    if (mediaPlayer is not null)
                    {
                        mediaPlayer.Looping = View.Loop;
                        isMediaPlayerDisposed = false;
                    }
                }
                catch (ObjectDisposedException)
                {

                }
            }
        }

        private int GetResource(string fromResourceName)
        {
            return Context.Resources.GetIdentifier(fromResourceName, "raw", Context.PackageName);
        }

        private string GetResourcePath(string fromResourceName)
        {
            return $"{ContentResolver.SchemeAndroidResource}://{Context.PackageName}/raw/{fromResourceName}";
        }
    }
}
