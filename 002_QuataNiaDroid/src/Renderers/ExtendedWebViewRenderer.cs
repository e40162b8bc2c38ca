/*
 * Configures the native Android WebView behind an ExtendedWebView on first attach. A
 * CustomWebClient sends each navigation through the element's OnSuccessCommand. The settings turn
 * on JavaScript, the app cache, plugins and playback that needs no user gesture. The chrome client
 * is replaced with a FullScreenEnabledWebChromeClient, whose enter and exit events run the
 * element's fullscreen commands. _webView keeps the attached element so those event handlers can
 * reach it.
 */
using Android.Webkit;
using QuataNia.Controls;
using System;
using System.Reactive;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(QuataNia.Controls.ExtendedWebView), typeof(QuataNia.Droid.Renderers.ExtendedWebViewRenderer))]
namespace QuataNia.Droid.Renderers
{
    public class ExtendedWebViewRenderer : WebViewRenderer
    {
        /// <summary>
        /// Read from the element on attach and passed to the web client; stays null when no element
        /// was set.
        /// </summary>
        Func<string, bool> onSuccess;

        ExtendedWebView _webView;

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.WebView> e)
        {
            base.OnElementChanged(e);

            // Returning when an old element exists means a renderer that is moved to another
            // element keeps its first client and settings.
            if (e.OldElement != null || Element == null)
            {
                return;
            }

            if (Control != null)
            {
                if (e.NewElement != null)
                {
                    _webView = (ExtendedWebView)e.NewElement;

                    // The Func is read once here, so later changes to OnSuccessCommand on the
                    // element do not reach the web client.
                    onSuccess = _webView.OnSuccessCommand;
                }

                Control.SetWebViewClient(new CustomWebClient(onSuccess));

                var webViewSettings = Control.Settings;

                webViewSettings.SetAppCacheEnabled(true);

                webViewSettings.JavaScriptEnabled = true;


                webViewSettings.SetEnableSmoothTransition(true);
                webViewSettings.SetPluginState(WebSettings.PluginState.On);
                webViewSettings.MediaPlaybackRequiresUserGesture = false;
            }
        }

        /// <summary>
        /// Forms calls this to get its chrome client; returning the fullscreen-aware subclass is
        /// what lets this renderer hear fullscreen requests.
        /// </summary>
        protected override FormsWebChromeClient GetFormsWebChromeClient()
        {
            var webChromeClient = new FullScreenEnabledWebChromeClient();

            webChromeClient.EnterFullscreenRequested += OnEnterFullscreenRequested;
            webChromeClient.ExitFullscreenRequested += OnExitFullscreenRequested;

            return webChromeClient;
        }

        private void OnEnterFullscreenRequested(object sender, EnterFullScreenRequestedEventArgs eventArgs)
        {
            if (_webView.EnterFullScreenCommand != null)
            {
                // The native fullscreen view is wrapped as a Forms view by ToView, and the
                // observable returned by Execute is subscribed.
                _webView.EnterFullScreenCommand.Execute(eventArgs.View.ToView()).Subscribe();
            }
        }

        private void OnExitFullscreenRequested(object sender, EventArgs eventArgs)
        {
            if (_webView.ExitFullScreenCommand != null)
            {
                // Exiting carries no data, so Unit.Default is passed as the command parameter.
                _webView.ExitFullScreenCommand.Execute(Unit.Default).Subscribe();
            }
        }
    }

    class CustomWebClient : WebViewClient
    {
        private readonly Func<string, bool> _onSuccess;

        public CustomWebClient(Func<string, bool> onSuccess)
        {
            _onSuccess = onSuccess;
        }

        public override bool ShouldOverrideUrlLoading(Android.Webkit.WebView view, IWebResourceRequest request)
        {
            var url = request.Url.ToString();

            if (_onSuccess == null)
            {
                return base.ShouldOverrideUrlLoading(view, request);
            }
            else if (_onSuccess.Invoke(url))
            {
                return true;
            }
            else if (url.Contains("/dashboard"))
            {
                return false;
            }
            else
            {
                return base.ShouldOverrideUrlLoading(view, request);
            }
        }
    }

    /// <summary>
    /// Carries the native view that the page asks to show fullscreen.
    /// </summary>
    public class EnterFullScreenRequestedEventArgs : EventArgs
    {
        public EnterFullScreenRequestedEventArgs(Android.Views.View view)
        {
            View = view;
        }

        public Android.Views.View View { get; }
    }
}
