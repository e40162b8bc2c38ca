/*
 * Stacks two labels with no spacing between them, the first bold and the second plain. Each label
 * is bound back to this view's own bindable properties, so setting MainText, DetailText or
 * LabelsTextColor from outside updates the labels without any change handlers.
 */
using Xamarin.Forms;

namespace QuataNia.Controls
{
    /// <summary>
    /// A bold main line with a detail line under it, both in LabelsTextColor.
    /// </summary>
    public class LabelWithDetails : ContentView
    {
        public static readonly BindableProperty MainTextProperty =
            BindableProperty.Create(nameof(MainText), typeof(string), typeof(LabelWithDetails), string.Empty, BindingMode.OneWay);

        public static readonly BindableProperty DetailTextProperty =
            BindableProperty.Create(nameof(DetailText), typeof(string), typeof(LabelWithDetails), string.Empty, BindingMode.OneWay);

        public static readonly BindableProperty LabelsTextColorProperty =
            BindableProperty.Create(nameof(LabelsTextColor), typeof(Color), typeof(LabelWithDetails), Color.FromHex("#313435"), BindingMode.OneWay);

        public string MainText
        {
            get => (string)GetValue(MainTextProperty);
            set => SetValue(MainTextProperty, value);
        }

        public string DetailText
        {
            get => (string)GetValue(DetailTextProperty);
            set => SetValue(DetailTextProperty, value);
        }

        public Color LabelsTextColor
        {
            get => (Color)GetValue(LabelsTextColorProperty);
            set => SetValue(LabelsTextColorProperty, value);
        }

        public LabelWithDetails()
        {
            Content = new StackLayout
            {
                Spacing = 0,
                Children = { CreateLabel(nameof(MainText), FontAttributes.Bold), CreateLabel(nameof(DetailText), FontAttributes.None) },
            };
        }

        /// <summary>
        /// Called only from the constructor, once per line; textPath names the property of this
        /// view that the new label's text follows.
        /// </summary>
        private Label CreateLabel(string textPath, FontAttributes attributes)
        {
            var label = new Label { FontSize = 14, FontAttributes = attributes };
            // The binding source is the view itself rather than its binding context, so the label
            // keeps following this property whatever context the page gives the view.
            label.SetBinding(Label.TextProperty, new Binding(textPath, source: this));
            // Both labels bind the same colour property, so one setting recolours the two lines
            // together.
            label.SetBinding(Label.TextColorProperty, new Binding(nameof(LabelsTextColor), source: this));
            return label;
        }
    }
}
