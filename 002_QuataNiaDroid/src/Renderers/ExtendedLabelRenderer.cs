/*
 * Maps ExtendedLabel's underline, strikethrough and MaxLines onto the native TextView. It sets
 * paint flags and the line limit once when an element attaches. After that, only IsStrikethrough
 * is tracked, and it is switched on and off as the property changes.
 */
using Android.Graphics;
using System.ComponentModel;
using QuataNia.Controls;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(QuataNia.Controls.ExtendedLabel), typeof(QuataNia.Droid.Renderers.ExtendedLabelRenderer))]
namespace QuataNia.Droid.Renderers
{
    public class ExtendedLabelRenderer : LabelRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Label> e)
        {
            base.OnElementChanged(e);

            // The renderer needs both the native TextView to change and the element to read from;
            // on detach Element can be null.
            if (Control is null || Element is null)
                return;

            if (((ExtendedLabel)Element).IsUnderlined)
            {
                Control.PaintFlags |= PaintFlags.UnderlineText;
            }

            if (((ExtendedLabel)Element).IsStrikethrough)
            {
                Control.PaintFlags |= PaintFlags.StrikeThruText;
            }

            // A MaxLines of zero or below leaves the TextView's own line limit unchanged.
            if (((ExtendedLabel)Element).MaxLines > 0)
            {
                Control.SetMaxLines(((ExtendedLabel)Element).MaxLines);
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            if (e.PropertyName == ExtendedLabel.IsStrikethroughProperty.PropertyName)
            {
                if (((ExtendedLabel)sender).IsStrikethrough)
                {
                    Control.PaintFlags |= PaintFlags.StrikeThruText;
                }
                else
                {
                    // Clearing with AND NOT removes only the strike bit and keeps underline and
                    // any other paint flags.
                    Control.PaintFlags &= ~PaintFlags.StrikeThruText;
                }
            }
        }
    }
}
