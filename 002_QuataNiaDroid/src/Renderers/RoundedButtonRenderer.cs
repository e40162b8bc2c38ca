/*
 * Centers RoundedButton text and turns its Forms Padding into native pixel padding, using the
 * display density read once in the constructor. When no padding is set, the top and bottom padding
 * are zeroed and the existing left and right padding are kept.
 */
using QuataNia.Controls;
using QuataNia.Droid.Renderers;
using Plugin.CurrentActivity;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms.Platform.Android.AppCompat;
using Android.Util;
using Android.Content;
using Android.Views;

[assembly: Xamarin.Forms.ExportRenderer(typeof(QuataNia.Controls.RoundedButton), typeof(QuataNia.Droid.Renderers.RoundedButtonRenderer))]
namespace QuataNia.Droid.Renderers
{
    public class RoundedButtonRenderer : Xamarin.Forms.Platform.Android.AppCompat.ButtonRenderer
    {
        DisplayMetrics _metrics;

        public RoundedButtonRenderer(Context context) : base(context)
        {
            // The metrics come from the current activity's application context and are kept for
            // every later padding conversion.
            _metrics = CrossCurrentActivity.Current.Activity.ApplicationContext.Resources.DisplayMetrics;
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Button> e)
        {
            base.OnElementChanged(e);

            base.OnElementChanged(e);

            if (Control is not null)
            {
                Control.TextAlignment = Android.Views.TextAlignment.Center;

                var padding = (Element as RoundedButton).Padding;

                // default(Thickness) is zero on all four sides, so this branch runs when any side
                // is non-zero.
                if (padding != default(Thickness))
                {
                    Control.SetPadding(GetSizeInDp(padding.Left), GetSizeInDp(padding.Top),
                        GetSizeInDp(padding.Right), GetSizeInDp(padding.Bottom));
                }
                else
                {
                    Control.SetPadding(Control.PaddingLeft, 0, Control.PaddingRight, 0);
                }
            }
        }

        /// <summary>
        /// Multiplies by the density and adds 0.5 before truncating, which rounds positive values
        /// to the nearest pixel. For example, 10 at density 2.625 gives 26.25 + 0.5 = 26.75, which
        /// becomes 26.
        /// </summary>
        int GetSizeInDp(double pixelsSize)
        {
            if (pixelsSize == 0)
            {
                return 0;
            }

            var density = _metrics.Density;

            return (int)(pixelsSize * density + 0.5);
        }
    }
}
