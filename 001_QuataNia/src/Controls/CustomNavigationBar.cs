/*
 * Builds a 56-unit-high bar from a bold white centred title and a back button placed in the same
 * Grid cell. Both are bound to this view's own properties, and the back button is shown only while
 * GoBackCommand is non-null.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace QuataNia.Controls
{
    /// <summary>
    /// A page's top bar: Title in the middle and, when there is a GoBackCommand, the back arrow.
    /// </summary>
    public class CustomNavigationBar : ContentView
    {
        public static readonly BindableProperty TitleProperty =
            BindableProperty.Create(nameof(Title), typeof(string), typeof(CustomNavigationBar), string.Empty, BindingMode.OneWay);

        /// <summary>
        /// The handler can reach back because instance field initializers run before any property
        /// can be set; assigning null later hides the button again.
        /// </summary>
        public static readonly BindableProperty GoBackCommandProperty =
            BindableProperty.Create(nameof(GoBackCommand), typeof(ICommand), typeof(CustomNavigationBar), null, BindingMode.OneWay,
                propertyChanged: (b, o, n) => ((CustomNavigationBar)b).back.IsVisible = n != null);

        private readonly TopBackButton back = new TopBackButton { IsVisible = false };

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public ICommand GoBackCommand
        {
            get => (ICommand)GetValue(GoBackCommandProperty);
            set => SetValue(GoBackCommandProperty, value);
        }

        public CustomNavigationBar()
        {
            HeightRequest = 56;
            var title = new Label
            {
                TextColor = Color.White,
                FontSize = 18,
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
            };
            title.SetBinding(Label.TextProperty, new Binding(nameof(Title), source: this));
            // The back button receives the same command through a binding, while its visibility is
            // switched by the propertyChanged handler above.
            back.SetBinding(TopBackButton.GoBackCommandProperty, new Binding(nameof(GoBackCommand), source: this));
            Content = new Grid { Children = { title, back } };
        }
    }
}
