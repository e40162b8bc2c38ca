/*
 * Registers a page renderer for every ContentPage. Both overrides only call the base, so pages
 * render as they would with the stock PageRenderer.
 */
using System.ComponentModel;
using QuataNia.Droid.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer (typeof(ContentPage), typeof(CustomContentPageRenderer))]
namespace QuataNia.Droid.Renderers
{
    public class CustomContentPageRenderer : PageRenderer
    {
        public CustomContentPageRenderer(Android.Content.Context context) : base(context)
        {

        }

        protected override void OnElementChanged(ElementChangedEventArgs<Page> e)
        {
            base.OnElementChanged(e);
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
        }
    }
}
