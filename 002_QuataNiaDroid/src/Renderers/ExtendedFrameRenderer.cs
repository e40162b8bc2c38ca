/*
 * Registers an AppCompat frame renderer for Xamarin.Forms Frame. It passes the Android context to
 * the base constructor and hands every property change straight to the base, so frames behave as
 * the base renderer makes them.
 */
using Android.Content;
using QuataNia.Droid.Renderers;
using System.ComponentModel;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms.Platform.Android.AppCompat;

[assembly: Xamarin.Forms.ExportRenderer(typeof(Xamarin.Forms.Frame), typeof(QuataNia.Droid.Renderers.ExtendedFrameRenderer))]
namespace QuataNia.Droid.Renderers
{
    public class ExtendedFrameRenderer : Xamarin.Forms.Platform.Android.AppCompat.FrameRenderer
    {
        public ExtendedFrameRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
        }
    }
}
