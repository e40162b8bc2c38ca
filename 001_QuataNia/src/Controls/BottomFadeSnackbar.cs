/*
 * Shows a one-line message bar whose visibility follows IsOpen with a 250 ms fade. Setting IsOpen
 * runs Fade. On opening, Fade makes the bar visible before fading it in. On closing, it fades out
 * first and only then hides the bar. Message feeds the centred label built in the constructor.
 */
using Xamarin.Forms;

namespace QuataNia.Controls
{
    /// <summary>
    /// A message bar at the bottom of a page that fades in while IsOpen and out again after.
    /// </summary>
    public class BottomFadeSnackbar : ContentView
    {
        public static readonly BindableProperty IsOpenProperty =
            BindableProperty.Create(nameof(IsOpen), typeof(bool), typeof(BottomFadeSnackbar), false, BindingMode.OneWay,
                propertyChanged: (b, o, n) => ((BottomFadeSnackbar)b).Fade((bool)n));

        public static readonly BindableProperty MessageProperty =
            BindableProperty.Create(nameof(Message), typeof(string), typeof(BottomFadeSnackbar), string.Empty, BindingMode.OneWay);

        public bool IsOpen
        {
            get => (bool)GetValue(IsOpenProperty);
            set => SetValue(IsOpenProperty, value);
        }

        public string Message
        {
            get => (string)GetValue(MessageProperty);
            set => SetValue(MessageProperty, value);
        }

        public BottomFadeSnackbar()
        {
            // Starts hidden and fully transparent, so the first opening fades in from nothing;
            // propertyChanged does not run for the default false.
            IsVisible = false;
            Opacity = 0;
            BackgroundColor = Color.FromHex("#313435");
            Padding = new Thickness(15, 10);
            var message = new Label { TextColor = Color.White, FontSize = 14, HorizontalTextAlignment = TextAlignment.Center };
            message.SetBinding(Label.TextProperty, new Binding(nameof(Message), source: this));
            Content = message;
        }

        private async void Fade(bool open)
        {
            if (open)
            {
                IsVisible = true;
                await this.FadeTo(1, 250);
            }
            else
            {
                // Hiding waits for the fade to finish, so the bar stays laid out while it
                // disappears.
                await this.FadeTo(0, 250);
                // A reopening during the fade keeps the bar.
                IsVisible = IsOpen;
            }
        }
    }
}
