using Xamarin.Forms;

namespace QuataNia.Controls
{
    /// <summary>
    /// Shows the PDF file at Uri (a local path); the platform renderer opens it in a PDF viewer page.
    /// </summary>
    public class PdfWebView : WebView
    {
        public static readonly BindableProperty UriProperty =
            BindableProperty.Create(nameof(Uri), typeof(string), typeof(PdfWebView), default(string), BindingMode.OneWay);

        public string Uri
        {
            get => (string)GetValue(UriProperty);
            set => SetValue(UriProperty, value);
        }
    }
}
