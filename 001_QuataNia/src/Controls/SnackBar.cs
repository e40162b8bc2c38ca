/*
 * Builds a padded horizontal row of a 20-unit SVG icon and a label. All three properties reach the
 * children through bindings whose source is the bar itself, so the icon and label update without
 * change handlers. No background is set here; the bar shows whatever BackgroundColor its user
 * gives it.
 */
using FFImageLoading.Svg.Forms;
using Xamarin.Forms;

namespace QuataNia.Controls
{
    /// <summary>
    /// A bar across the screen with an icon and a message in TextColor on its background colour.
    /// </summary>
    public class SnackBar : ContentView
    {
        public static readonly BindableProperty TextProperty =
            BindableProperty.Create(nameof(Text), typeof(string), typeof(SnackBar), string.Empty, BindingMode.OneWay);

        public static readonly BindableProperty TextColorProperty =
            BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(SnackBar), Color.White, BindingMode.OneWay);

        public static readonly BindableProperty IconProperty =
            BindableProperty.Create(nameof(Icon), typeof(string), typeof(SnackBar), null, BindingMode.OneWay);

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public Color TextColor
        {
            get => (Color)GetValue(TextColorProperty);
            set => SetValue(TextColorProperty, value);
        }

        public string Icon
        {
            get => (string)GetValue(IconProperty);
            set => SetValue(IconProperty, value);
        }

        public SnackBar()
        {
            Padding = new Thickness(15, 10);
            var icon = new SvgCachedImage { HeightRequest = 20, WidthRequest = 20, VerticalOptions = LayoutOptions.Center };
            // Unlike LinkButton, the Icon value goes to the image unchanged, so it has to name a
            // full source, such as a file name with its extension.
            icon.SetBinding(SvgCachedImage.SourceProperty, new Binding(nameof(Icon), source: this));
            var text = new Label { FontSize = 14, VerticalOptions = LayoutOptions.Center };
            text.SetBinding(Label.TextProperty, new Binding(nameof(Text), source: this));
            // White is the default and applies until a caller sets TextColor.
            text.SetBinding(Label.TextColorProperty, new Binding(nameof(TextColor), source: this));
            Content = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 10, Children = { icon, text } };
        }
    }
}
