/*
 * Adds two bindable border settings to a standard Entry; the class only stores them and draws
 * nothing itself.
 */
using Xamarin.Forms;

namespace QuataNia.Controls
{
    /// <summary>
    /// An entry whose native border can be hidden (HasBorder false) or coloured (BorderColor).
    /// </summary>
    public class ExtendedEntry : Entry
    {
        /// <summary>
        /// Defaults to true, so the native border stays unless it is turned off.
        /// </summary>
        public static readonly BindableProperty HasBorderProperty =
            BindableProperty.Create(nameof(HasBorder), typeof(bool), typeof(ExtendedEntry), true, BindingMode.OneWay);

        /// <summary>
        /// Color.Default stands for the platform's own colour rather than a concrete one.
        /// </summary>
        public static readonly BindableProperty BorderColorProperty =
            BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(ExtendedEntry), Color.Default, BindingMode.OneWay);

        public bool HasBorder
        {
            get => (bool)GetValue(HasBorderProperty);
            set => SetValue(HasBorderProperty, value);
        }

        public Color BorderColor
        {
            get => (Color)GetValue(BorderColorProperty);
            set => SetValue(BorderColorProperty, value);
        }
    }
}
