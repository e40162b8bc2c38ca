/*
 * Connects the Forms OverlayView to a NativeOverlayView. The native view is created hidden once,
 * copies all values from the element when one is attached, and then follows later changes to
 * opacity, color, shape and visibility.
 */
using System.ComponentModel;
using QuataNia.Controls;
using QuataNia.Droid.Controls;
using QuataNia.Droid.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using ColorExtensions = Xamarin.Forms.Platform.Android.ColorExtensions;

[assembly: Xamarin.Forms.ExportRenderer(typeof(QuataNia.Controls.OverlayView), typeof(QuataNia.Droid.Renderers.OverlayViewRenderer))]
namespace QuataNia.Droid.Renderers
{
    public class OverlayViewRenderer : ViewRenderer<OverlayView, NativeOverlayView>
    {
        public OverlayViewRenderer(Android.Content.Context context) : base(context)
        {

        }

        protected override void OnElementChanged(ElementChangedEventArgs<OverlayView> e)
        {
            base.OnElementChanged(e);

            if (Control == null)
            {
                SetNativeControl(new NativeOverlayView(Context, false));
            }

            if (e.NewElement != null)
            {
                // While the native view is still hidden, these setters rebuild nothing.
                // ShowOverlay true then triggers one Redraw, which only invalidates, so the
                // position values set below are already in place when the next draw builds the
                // hole.
                Control.Opacity = (float)Element.OverlayOpacity;
                Control.ShowOverlay = Element.ShowOverlay;
                Control.OverlayBackgroundColor = Element.OverlayBackgroundColor.ToAndroid();
                Control.Shape = Element.Shape;

                // Positions are copied only here; later changes to them on the element are not
                // forwarded.
                Control.StartYPosition = Element.StartYPosition;
                Control.EndYPosition = Element.EndYPosition;
                Control.StartXPosition = Element.StartXPosition;
                Control.EndXPosition = Element.EndXPosition;
            }
        }
        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            // Each branch forwards one property and returns, because a change event carries a
            // single property name.
            if (e.PropertyName == OverlayView.OverlayOpacityProperty.PropertyName)
            {
                Control.Opacity = (float)Element.OverlayOpacity;

                return;
            }

            if (e.PropertyName == OverlayView.OverlayBackgroundColorProperty.PropertyName)
            {
                Control.OverlayBackgroundColor = Element.OverlayBackgroundColor.ToAndroid();

                return;
            }

            if (e.PropertyName == OverlayView.ShapeProperty.PropertyName)
            {
                Control.Shape = Element.Shape;

                return;
            }

            if (e.PropertyName == OverlayView.ShowOverlayProperty.PropertyName)
            {
                Control.ShowOverlay = Element.ShowOverlay;

                return;
            }
        }
    }
}
