/*
 * Android renderer for ExtendedButton that replaces the native background with a ripple masked by
 * the button's background color and corner radius, and removes the press elevation animation. The
 * ripple drawable is built on each element change and kept in a field, so a later background color
 * change can reapply it.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using QuataNia.Controls;
using QuataNia.Droid.Renderers;

[assembly: Xamarin.Forms.ExportRenderer(typeof(QuataNia.Controls.ExtendedButton), typeof(QuataNia.Droid.Renderers.ExtendedButtonRenderer))]
namespace QuataNia.Droid.Renderers
{
    /// <summary>
    /// Gives the button a ripple background with rounded corners.
    /// </summary>
    public class ExtendedButtonRenderer : ButtonRenderer
    {
        RippleDrawable _rippleDrawable;
        public ExtendedButtonRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Button> e)
        {
            base.OnElementChanged(e);

            if (Control != null)
            {
                // Assumes the element is an ExtendedButton; any other element gives null here, and
                // the next line throws.
                var button = Element as ExtendedButton;

                var maskDrawable = new PaintDrawable(button.BackgroundColor.ToAndroid());
                // The corner radius is multiplied by 4, so a CornerRadius of 5 gives a radius of
                // 20 pixels.
                maskDrawable.SetCornerRadius((float)(button.CornerRadius * 4));

                // RippleEffectColor is a hex string parsed by Color.FromHex.
                _rippleDrawable = new RippleDrawable(ColorStateList.ValueOf(Color.FromHex(button.RippleEffectColor).ToAndroid()), maskDrawable, null);

                Control.SetBackground(_rippleDrawable);
                Control.StateListAnimator = null;
            }
        }
        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            if (e.PropertyName == ExtendedButton.BackgroundColorProperty.PropertyName)
            {
                // Reapplies the stored drawable without rebuilding it, so the mask keeps the color
                // read in OnElementChanged.
                if (_rippleDrawable != null)
                {
                    Control.SetBackground(_rippleDrawable);
                }
            }
        }
    }
}
