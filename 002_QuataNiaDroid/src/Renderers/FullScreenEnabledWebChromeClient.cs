using System;
using Android.Webkit;
using Xamarin.Forms.Platform.Android;

namespace QuataNia.Droid.Renderers
{
    /// <summary>
    /// Passes the web page's full-screen requests (a video's full-screen button) on as events, so the renderer
    /// can hand the video's view to the Forms side and take it back.
    /// </summary>
    public class FullScreenEnabledWebChromeClient : FormsWebChromeClient
    {
        private WebChromeClient.ICustomViewCallback _customViewCallback;

        public event EventHandler<EnterFullScreenRequestedEventArgs> EnterFullscreenRequested;

        public event EventHandler ExitFullscreenRequested;

        public override void OnShowCustomView(Android.Views.View view, WebChromeClient.ICustomViewCallback callback)
        {
            _customViewCallback = callback;
            EnterFullscreenRequested?.Invoke(this, new EnterFullScreenRequestedEventArgs(view));
        }

        public override void OnHideCustomView()
        {
            ExitFullscreenRequested?.Invoke(this, EventArgs.Empty);
            // Tells the page its full-screen view is gone, once per request.
            _customViewCallback?.OnCustomViewHidden();
            _customViewCallback = null;
        }
    }
}
