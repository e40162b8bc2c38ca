using SkiaSharp;
using Xamarin.Forms;

namespace QuataNia.Controls
{
    /// <summary>
    /// A person's initials (Text) in white on a dark disc, as wide as the view is high.
    /// </summary>
    public class CircleProfilePicture : CanvasContentView
    {
        public static readonly BindableProperty TextProperty =
            BindableProperty.Create(nameof(Text), typeof(string), typeof(CircleProfilePicture), string.Empty, BindingMode.OneWay, propertyChanged: Redraw);

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        protected override void Draw(SKCanvas canvas, SKImageInfo info, float scale)
        {
            var radius = System.Math.Min(info.Width, info.Height) / 2f;
            using var disc = new SKPaint { Color = SKColor.Parse("#313435"), IsAntialias = true };
            canvas.DrawCircle(info.Width / 2f, info.Height / 2f, radius, disc);

            using var text = new SKPaint { Color = SKColors.White, IsAntialias = true, TextSize = radius * 0.8f, TextAlign = SKTextAlign.Center };
            var bounds = new SKRect();
            text.MeasureText(Text ?? string.Empty, ref bounds);
            // Baseline so that the glyphs' middle sits on the disc's centre.
            canvas.DrawText(Text ?? string.Empty, info.Width / 2f, info.Height / 2f - bounds.MidY, text);
        }
    }
}
