using Xamarin.Forms;

namespace QuataNia.Controls
{
    /// <summary>
    /// Plays the YouTube video VideoId in the web view through YouTube's embed page.
    /// </summary>
    public class YoutubeVideo : WebView
    {
        public static readonly BindableProperty VideoIdProperty =
            BindableProperty.Create(nameof(VideoId), typeof(string), typeof(YoutubeVideo), default(string), BindingMode.OneWay,
                propertyChanged: (b, o, n) => ((YoutubeVideo)b).Source = string.IsNullOrEmpty((string)n) ? null : new UrlWebViewSource { Url = "https://www.youtube.com/embed/" + n });

        public string VideoId
        {
            get => (string)GetValue(VideoIdProperty);
            set => SetValue(VideoIdProperty, value);
        }
    }
}
