/*
 * Extends the Forms Button with six one-way bindable properties: background and text colours for
 * the enabled and disabled states, a ripple colour, and text padding. Each property wraps GetValue
 * and SetValue on its BindableProperty, so XAML, styles and bindings can set it. Changes raise
 * property-changed notifications that a renderer can listen to. OneWay means values flow only from
 * a binding source to the button.
 */
using Xamarin.Forms;

namespace QuataNia.Controls
{
    /// <summary>
    /// A button with its own colours for the enabled and the disabled state, a ripple colour and
    /// an inner text padding; the platform renderer draws them.
    /// </summary>
    public class BaseButton : Button
    {
        /// <summary>
        /// Enabled and disabled backgrounds default to different colours, so the state shows even
        /// when the text colours match.
        /// </summary>
        public static readonly BindableProperty EnabledBackgroundColorProperty =
            BindableProperty.Create(nameof(EnabledBackgroundColor), typeof(Color), typeof(BaseButton), Color.FromHex("#313435"), BindingMode.OneWay);

        public static readonly BindableProperty DisabledBackgroundColorProperty =
            BindableProperty.Create(nameof(DisabledBackgroundColor), typeof(Color), typeof(BaseButton), Color.FromHex("#d9d9d9"), BindingMode.OneWay);

        public static readonly BindableProperty EnabledTextColorProperty =
            BindableProperty.Create(nameof(EnabledTextColor), typeof(Color), typeof(BaseButton), Color.White, BindingMode.OneWay);

        /// <summary>
        /// Both text colours default to white, so without setting this a disabled button differs
        /// from an enabled one only by its background.
        /// </summary>
        public static readonly BindableProperty DisabledTextColorProperty =
            BindableProperty.Create(nameof(DisabledTextColor), typeof(Color), typeof(BaseButton), Color.White, BindingMode.OneWay);

        /// <summary>
        /// Eight hex digits are read as alpha then RGB: alpha 0x40 is 64 of 255, about 25 percent
        /// opaque white.
        /// </summary>
        public static readonly BindableProperty RippleEffectColorProperty =
            BindableProperty.Create(nameof(RippleEffectColor), typeof(Color), typeof(BaseButton), Color.FromHex("#40FFFFFF"), BindingMode.OneWay);

        /// <summary>
        /// default(Thickness) is zero on all four sides, so the text has no extra padding unless
        /// this is set.
        /// </summary>
        public static readonly BindableProperty TextPaddingProperty =
            BindableProperty.Create(nameof(TextPadding), typeof(Thickness), typeof(BaseButton), default(Thickness), BindingMode.OneWay);

        public Color EnabledBackgroundColor
        {
            get => (Color)GetValue(EnabledBackgroundColorProperty);
            set => SetValue(EnabledBackgroundColorProperty, value);
        }

        public Color DisabledBackgroundColor
        {
            get => (Color)GetValue(DisabledBackgroundColorProperty);
            set => SetValue(DisabledBackgroundColorProperty, value);
        }

        public Color EnabledTextColor
        {
            get => (Color)GetValue(EnabledTextColorProperty);
            set => SetValue(EnabledTextColorProperty, value);
        }

        public Color DisabledTextColor
        {
            get => (Color)GetValue(DisabledTextColorProperty);
            set => SetValue(DisabledTextColorProperty, value);
        }

        public Color RippleEffectColor
        {
            get => (Color)GetValue(RippleEffectColorProperty);
            set => SetValue(RippleEffectColorProperty, value);
        }

        public Thickness TextPadding
        {
            get => (Thickness)GetValue(TextPaddingProperty);
            set => SetValue(TextPaddingProperty, value);
        }
    }
}
