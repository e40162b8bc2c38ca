/*
 * A transparent button that shows a large white single angle quotation mark as its arrow. Setting
 * GoBackCommand copies the command into Button.Command through the change callback, so an ordinary
 * tap on the button runs it.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace QuataNia.Controls
{
    /// <summary>
    /// The back arrow at the top left of a page; a tap runs GoBackCommand.
    /// </summary>
    public class TopBackButton : Button
    {
        public static readonly BindableProperty GoBackCommandProperty =
            BindableProperty.Create(nameof(GoBackCommand), typeof(ICommand), typeof(TopBackButton), null, BindingMode.OneWay,
                propertyChanged: (b, o, n) => ((Button)b).Command = (ICommand)n);

        public ICommand GoBackCommand
        {
            get => (ICommand)GetValue(GoBackCommandProperty);
            set => SetValue(GoBackCommandProperty, value);
        }

        public TopBackButton()
        {
            Text = "\u2039";
            FontSize = 32;
            TextColor = Color.White;
            BackgroundColor = Color.Transparent;
            HorizontalOptions = LayoutOptions.Start;
            VerticalOptions = LayoutOptions.Center;
        }
    }
}
