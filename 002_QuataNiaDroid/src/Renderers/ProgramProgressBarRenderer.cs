/*
 * Restyles ProgramProgressBar's native bar: the background and the unfilled track are tinted
 * white, and the filled part takes the app's primaryColor resource.
 */
using Android.Content.Res;
using Color = Android.Graphics.Color;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(QuataNia.Controls.ProgramProgressBar), typeof(QuataNia.Droid.Renderers.ProgramProgressBarRenderer))]
namespace QuataNia.Droid.Renderers
{
    public class ProgramProgressBarRenderer : ProgressBarRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<ProgressBar> e)
        {
            base.OnElementChanged(e);

            Control.ProgressBackgroundTintList = ColorStateList.ValueOf(Color.White);
            Control.BackgroundTintList = ColorStateList.ValueOf(Color.White);
            Control.ProgressTintList = ColorStateList.ValueOf(new Color(AndroidX.Core.Content.ContextCompat.GetColor(Context, Resource.Color.primaryColor)));
            // Stretching vertically by 2 doubles the drawn bar height without changing its layout
            // size.
            Control.ScaleY = 2f;
        }
    }
}
