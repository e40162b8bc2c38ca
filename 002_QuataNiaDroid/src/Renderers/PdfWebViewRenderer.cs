using System;
using Android.Content;
using QuataNia.Controls;
using QuataNia.Droid.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(PdfWebView), typeof(PdfWebViewRenderer))]
namespace QuataNia.Droid.Renderers
{
    public class PdfWebViewRenderer : WebViewRenderer
    {
        public PdfWebViewRenderer(Context context) : base(context)
        {
        }

        /// <summary>
        /// Shows the element's file in the bundled pdf.js viewer that is packaged in the app
        /// assets.
        /// </summary>
        protected override void OnElementChanged(ElementChangedEventArgs<WebView> e)
        {
            base.OnElementChanged(e);

            if (e.NewElement != null)
            {
                var element = Element as PdfWebView;

                // The viewer page is loaded from a file URL and must read another local file, so
                // file URLs need universal access.
                Control.Settings.AllowUniversalAccessFromFileURLs = true;

                Control.LoadUrl(string.Format("file:///android_asset/pdfjs/web/viewer.html?file={0}", string.Format("file:///{0}", element.Uri)));
            }
        }
    }
}
