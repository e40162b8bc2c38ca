/*
 * Lays out a horizontal row of a 16-unit SVG icon and a fixed-colour label. The text follows
 * ButtonText through a binding to the view itself. The icon is set directly by the change callback
 * of IconSource, which appends the file extension.
 */
using FFImageLoading.Svg.Forms;
using Xamarin.Forms;

namespace QuataNia.Controls
{
    /// <summary>
    /// A small link: the icon IconSource (an SVG name without ".svg") before ButtonText.
    /// </summary>
    public class LinkButton : ContentView
    {
        public static readonly BindableProperty ButtonTextProperty =
            BindableProperty.Create(nameof(ButtonText), typeof(string), typeof(LinkButton), string.Empty, BindingMode.OneWay);

        public static readonly BindableProperty IconSourceProperty =
            BindableProperty.Create(nameof(IconSource), typeof(string), typeof(LinkButton), null, BindingMode.OneWay,
                propertyChanged: (b, o, n) => ((LinkButton)b).icon.Source = n == null ? null : n + ".svg");

        /// <summary>
        /// This is a field so that the change callback above and the constructor work on the same
        /// image instance.
        /// </summary>
        private readonly SvgCachedImage icon = new SvgCachedImage { HeightRequest = 16, WidthRequest = 16, VerticalOptions = LayoutOptions.Center };

        public string ButtonText
        {
            get => (string)GetValue(ButtonTextProperty);
            set => SetValue(ButtonTextProperty, value);
        }

        public string IconSource
        {
            get => (string)GetValue(IconSourceProperty);
            set => SetValue(IconSourceProperty, value);
        }

        public LinkButton()
        {
            var text = new Label { FontSize = 14, TextColor = Color.FromHex("#049CAF"), VerticalOptions = LayoutOptions.Center };
            text.SetBinding(Label.TextProperty, new Binding(nameof(ButtonText), source: this));
            Content = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 5, Children = { icon, text } };
        }
    }
}
