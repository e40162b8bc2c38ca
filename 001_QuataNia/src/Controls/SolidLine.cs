using SkiaSharp;
using Xamarin.Forms;

namespace QuataNia.Controls
{
    /// <summary>
    /// The time line beside a list of programs: a dot at the top and a line down to the next
    /// entry; the last entry (IsLast) has no line.
    /// </summary>
    public class SolidLine : CanvasContentView
    {
        public static readonly BindableProperty IsLastProperty =
            BindableProperty.Create(nameof(IsLast), typeof(bool), typeof(SolidLine), false, BindingMode.OneWay, propertyChanged: Redraw);

        public bool IsLast
        {
            get => (bool)GetValue(IsLastProperty);
            set => SetValue(IsLastProperty, value);
        }

        public SolidLine()
        {
            WidthRequest = 20;
        }

        protected override void Draw(SKCanvas canvas, SKImageInfo info, float scale)
        {
            using var paint = new SKPaint { Color = SKColor.Parse("#313435"), IsAntialias = true, StrokeWidth = 2 * scale };
            var x = info.Width / 2f;
            var radius = 5 * scale;
            canvas.DrawCircle(x, radius + paint.StrokeWidth, radius, paint);
            if (!IsLast)
                canvas.DrawLine(x, radius * 2, x, info.Height, paint);
        }
    }
}
