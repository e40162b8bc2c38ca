/*
 * Removes the native Android picker's default background and padding, so each Picker that uses
 * this exported renderer draws without its underline or inset.
 */
using D = Android;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(Xamarin.Forms.Picker), typeof(QuataNia.Droid.Renderers.ExtendedPickerRenderer))]
namespace QuataNia.Droid.Renderers
{
    public class ExtendedPickerRenderer : PickerRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<Picker> e)
        {
            base.OnElementChanged(e);

            Control?.SetBackgroundColor(D.Graphics.Color.Transparent);
            Control?.SetPadding(0, 0, 0, 0); 
        }
    }
}
