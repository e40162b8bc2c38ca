/*
 * Applies ExtendedEntry's horizontal text alignment and HasBorder flag to the native Android edit
 * text. Both are applied when an element attaches, and each one is applied again when its own
 * property changes. SetBorder either paints the native background with the entry's BorderColor or
 * removes the background and padding. SetAlignment sets gravity and view text alignment together
 * so the two stay consistent.
 */
using QuataNia.Controls;
using System.ComponentModel;
using Xamarin.Forms.Platform.Android;
using xf = Xamarin.Forms;
using D = Android;
using xpa = Xamarin.Forms.Platform.Android;
using Android.Content;
using Android.Widget;
using Android.Views;

[assembly: Xamarin.Forms.ExportRenderer(typeof(QuataNia.Controls.ExtendedEntry), typeof(QuataNia.Droid.Renderers.ExtendedEntryRenderer))]
namespace QuataNia.Droid.Renderers
{
    public class ExtendedEntryRenderer : EntryRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<xf.Entry> e)
        {
            base.OnElementChanged(e);

            if (e.NewElement != null)
            {
                SetAlignment(e.NewElement.HorizontalTextAlignment);
                // The renderer is exported for ExtendedEntry, so the element is read as one to get
                // HasBorder.
                SetBorder((e.NewElement as ExtendedEntry).HasBorder);
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            if (e.PropertyName == xf.Entry.HorizontalTextAlignmentProperty.PropertyName)
            {
                SetAlignment(Element.HorizontalTextAlignment);
            }

            if (e.PropertyName == ExtendedEntry.HasBorderProperty.PropertyName)
            {
                SetBorder((Element as ExtendedEntry).HasBorder);
            }
        }

        /// <summary>
        /// With a border and a BorderColor other than Default, the whole native background becomes
        /// that solid color. With a border but a Default color, nothing is touched and the platform
        /// background stays. Without a border, the background turns transparent and the padding is
        /// zeroed.
        /// </summary>
        void SetBorder(bool haveBorder)
        {
            if (haveBorder)
            {
                ExtendedEntry entry = Element as ExtendedEntry;

                if (entry.BorderColor != xf.Color.Default)
                {
                    Control?.SetBackgroundColor(entry.BorderColor.ToAndroid());
                    return;
                }
            }
            else
            {
                Control?.SetBackgroundColor(D.Graphics.Color.Transparent);
                Control?.SetPadding(0, 0, 0, 0);
            }
        }

        /// <summary>
        /// Start, Center and End each set a matching gravity and TextAlignment pair. Any other
        /// value returns without changing the native view.
        /// </summary>
        void SetAlignment(xf.TextAlignment alignment)
        {
            switch (alignment)
            {
                // A switch matches by value, so placing the default case first changes nothing.
                default:
                    return;
                case xf.TextAlignment.Start:
                    Control.Gravity = GravityFlags.Start;
                    Control.TextAlignment = TextAlignment.TextStart;
                    break;

                case xf.TextAlignment.Center:
                    Control.Gravity = GravityFlags.CenterHorizontal;
                    Control.TextAlignment = TextAlignment.Center;
                    break;

                case xf.TextAlignment.End:
                    Control.Gravity = GravityFlags.End;
                    Control.TextAlignment = TextAlignment.TextEnd;
                    break;
            }
        }
    }
}
