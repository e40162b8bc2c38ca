/*
 * Button subclass adding a bindable Thickness Padding property, stored through PaddingProperty
 * with an all-zero default and no change callback.
 */
using Xamarin.Forms;

namespace QuataNia.Controls
{
    public class RoundedButton : Button
    {
        public static readonly BindableProperty PaddingProperty = BindableProperty.Create("Padding", typeof(Thickness), typeof(RoundedButton), default(Thickness), propertyChanged: null);

        public Thickness Padding
        {
            get => (Thickness)GetValue(PaddingProperty);
            set => SetValue(PaddingProperty, value);
        }


        public RoundedButton()
        {

        }
    }
}
