// Stand-in for the Forms9Patch package: its Label, a Xamarin.Forms Label that shows HtmlText as
// plain text (line breaks kept, tags dropped, entities decoded).
using System.Net;
using System.Text.RegularExpressions;

namespace Forms9Patch
{
    public enum AutoFit
    {
        None,
    }

    public class Label : Xamarin.Forms.Label
    {
        public static readonly Xamarin.Forms.BindableProperty HtmlTextProperty = Xamarin.Forms.BindableProperty.Create(nameof(HtmlText), typeof(string), typeof(Label), null,
            propertyChanged: (bindable, oldValue, newValue) => ((Label)bindable).Text = PlainText((string)newValue));

        public string HtmlText
        {
            get => (string)GetValue(HtmlTextProperty);
            set => SetValue(HtmlTextProperty, value);
        }

        public AutoFit AutoFit { get; set; }
        public int Lines { get; set; }
        public double MinFontSize { get; set; }

        static string PlainText(string html)
        {
            if (html == null)
                return null;
            var text = Regex.Replace(html, @"<br\s*/?>|</p>", "\n", RegexOptions.IgnoreCase);
            return WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", ""));
        }
    }
}

namespace Forms9Patch.Droid
{
    public static class Settings
    {
        // Forms9Patch's Android set-up; the stand-in Label needs none. The activity is taken as
        // object so that the stand-in needs no Android types.
        public static void Initialize(object activity)
        {
        }
    }
}
