using Xamarin.Forms;

namespace QuataNia.Controls
{
    /// <summary>
    /// A label that can be underlined or struck through and limited to MaxLines lines (0: no
    /// limit); the platform renderer applies them.
    /// </summary>
    public class ExtendedLabel : Label
    {
        public static new readonly BindableProperty MaxLinesProperty =
            BindableProperty.Create(nameof(MaxLines), typeof(int), typeof(ExtendedLabel), 0, BindingMode.OneWay,
                propertyChanged: (b, o, n) => ((Label)b).SetValue(Label.MaxLinesProperty, (int)n > 0 ? n : -1));

        public static readonly BindableProperty IsUnderlinedProperty =
            BindableProperty.Create(nameof(IsUnderlined), typeof(bool), typeof(ExtendedLabel), false, BindingMode.OneWay,
                propertyChanged: (b, o, n) => ((ExtendedLabel)b).UpdateDecorations());

        public static readonly BindableProperty IsStrikethroughProperty =
            BindableProperty.Create(nameof(IsStrikethrough), typeof(bool), typeof(ExtendedLabel), false, BindingMode.OneWay,
                propertyChanged: (b, o, n) => ((ExtendedLabel)b).UpdateDecorations());

        public new int MaxLines
        {
            get => (int)GetValue(MaxLinesProperty);
            set => SetValue(MaxLinesProperty, value);
        }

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

        // Mirrored into Label.TextDecorations, so a platform without this renderer shows them too.
        private void UpdateDecorations()
        {
            TextDecorations = (IsUnderlined ? TextDecorations.Underline : TextDecorations.None)
                | (IsStrikethrough ? TextDecorations.Strikethrough : TextDecorations.None);
        }
    }
}
