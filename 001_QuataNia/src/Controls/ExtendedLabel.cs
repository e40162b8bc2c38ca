using Xamarin.Forms;

namespace QuataNia.Controls
{
    /// <summary>
    /// A label that can be underlined or struck through; the platform renderer applies them and
    /// Label's MaxLines.
    /// </summary>
    public class ExtendedLabel : Label
    {
        public static readonly BindableProperty IsUnderlinedProperty =
            BindableProperty.Create(nameof(IsUnderlined), typeof(bool), typeof(ExtendedLabel), false, BindingMode.OneWay);

        public static readonly BindableProperty IsStrikethroughProperty =
            BindableProperty.Create(nameof(IsStrikethrough), typeof(bool), typeof(ExtendedLabel), false, BindingMode.OneWay);

        public bool IsUnderlined
        {
            get => (bool)GetValue(IsUnderlinedProperty);
            set => SetValue(IsUnderlinedProperty, value);
        }

        public bool IsStrikethrough
        {
            get => (bool)GetValue(IsStrikethroughProperty);
            set => SetValue(IsStrikethroughProperty, value);
        }
    }
}
