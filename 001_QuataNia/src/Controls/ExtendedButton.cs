using Xamarin.Forms;

namespace QuataNia.Controls
{
    /// <summary>
    /// A button with a ripple of RippleEffectColor (a hex string) over its rounded background.
    /// </summary>
    public class ExtendedButton : Button
    {
        public static readonly BindableProperty RippleEffectColorProperty =
            BindableProperty.Create(nameof(RippleEffectColor), typeof(string), typeof(ExtendedButton), "#40FFFFFF", BindingMode.OneWay);

        public string RippleEffectColor
        {
            get => (string)GetValue(RippleEffectColorProperty);
            set => SetValue(RippleEffectColorProperty, value);
        }
    }
}
