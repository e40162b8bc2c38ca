/*
 * Configures a rounded, filled button from the enabled colours of its base class and forwards two
 * bindable properties onto the standard Button properties.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace QuataNia.Controls
{
    /// <summary>
    /// The filled button of the coach card: Text in ButtonFontSize with TextPadding around it;
    /// a tap runs OnClickCommand.
    /// </summary>
    public class ContainedButton : BaseButton
    {
        /// <summary>
        /// Pushes the value into Button.FontSize when it changes; the default 16 is never pushed,
        /// since propertyChanged does not run for a default.
        /// </summary>
        public static readonly BindableProperty ButtonFontSizeProperty =
            BindableProperty.Create(nameof(ButtonFontSize), typeof(double), typeof(ContainedButton), 16d, BindingMode.OneWay,
                propertyChanged: (b, o, n) => ((Button)b).FontSize = (double)n);

        /// <summary>
        /// Replacing this command replaces Button.Command too, so a tap runs whichever command was
        /// set last; setting null clears it.
        /// </summary>
        public static readonly BindableProperty OnClickCommandProperty =
            BindableProperty.Create(nameof(OnClickCommand), typeof(ICommand), typeof(ContainedButton), null, BindingMode.OneWay,
                propertyChanged: (b, o, n) => ((Button)b).Command = (ICommand)n);

        public double ButtonFontSize
        {
            get => (double)GetValue(ButtonFontSizeProperty);
            set => SetValue(ButtonFontSizeProperty, value);
        }

        public ICommand OnClickCommand
        {
            get => (ICommand)GetValue(OnClickCommandProperty);
            set => SetValue(OnClickCommandProperty, value);
        }

        public ContainedButton()
        {
            CornerRadius = 20;
            BackgroundColor = EnabledBackgroundColor;
            TextColor = EnabledTextColor;
        }
    }
}
