/*
 * Removes the native Android date picker's default background and padding, so every DatePicker
 * that uses this exported renderer shows no underline or inset around its text.
 */
using D = Android;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(Xamarin.Forms.DatePicker), typeof(QuataNia.Droid.Renderers.ExtendedDatePickerRenderer))]
namespace QuataNia.Droid.Renderers
{
    public class ExtendedDatePickerRenderer : DatePickerRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<DatePicker> e)
        {
            base.OnElementChanged(e);

            Control?.SetBackgroundColor(D.Graphics.Color.Transparent);
            Control?.SetPadding(0, 0, 0, 0);
        }
    }
}
