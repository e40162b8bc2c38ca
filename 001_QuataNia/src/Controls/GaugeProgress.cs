/*
 * Draws a circular gauge split into equal arc segments with SkiaSharp. For each segment it strokes
 * a background arc and then a progress-coloured arc whose length shows how much of that segment's
 * share of Progress is filled. Stroke width, bounds, angles and colours come from inherited
 * members such as Thickness, StartAngle, EndAngle, BackColor and ProgressColor.
 */
using QuataNia.Extensions;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;

namespace QuataNia.Controls
{
    public class GaugeProgress : CircularProgress
    {
        public static readonly BindableProperty DivisionsProperty =
            BindableProperty.Create("Divisions", typeof(int), typeof(CircularProgress), 1, BindingMode.OneWay);

        public int Divisions
        {
            get { return (int)GetValue(DivisionsProperty); }
            set { SetValue(DivisionsProperty, value); }
        }

        protected override void OnCanvasViewPaintSurface(object sender, SKPaintSurfaceEventArgs e)
        {
            var canvasView = (SKCanvasView)sender;
            var width = canvasView.Width;
            // Ratio of canvas pixels to view units; a 600-pixel surface on a 300-unit-wide view
            // gives 2, so progressLog is 1.5.
            var coef = e.Info.Width / (float)width;
            var normalLog = 3;
            var progressLog = normalLog / coef;

            var info = e.Info;
            var surface = e.Surface;
            var canvas = surface.Canvas;

            canvas.Clear();

            // With progressLog 1.5 the divisor is 1.2 and the stroke is Thickness/1.2; with
            // progressLog 1 the stroke is exactly Thickness.
            var pathBackReserve = progressLog >= 1.5 ? (float)1.2 : progressLog;
            var size = e.Info.Height / 2 - GetMargin(0.05F, e.Info.Height);
            var totalWidth = info.Width;
            var totalHeight = info.Height;
            var centerX = totalWidth / 2;
            var centerY = totalHeight / 2;
            // Square of half-side size centred on the canvas, inset by Thickness so the stroke
            // stays inside it.
            var left = centerX - size + Thickness;
            var top = centerY - size + Thickness;
            var right = centerX + size - Thickness;
            var bottom = centerY + size - Thickness;

            var rect = new SKRect(left, top, right, bottom);

            Paint.Style = SKPaintStyle.Stroke;
            Paint.IsAntialias = true;
            Paint.StrokeWidth = Thickness / pathBackReserve;
            Paint.Color = ProgressColor.ToSKColor();

            using (var path = new SKPath())
            {
                var anglesDiff = GetAnglesDiff(StartAngle, EndAngle, true);
                // Each segment's share of the arc, e.g. a 270-degree span over 3 divisions gives
                // 90 degrees.
                var divAngle = anglesDiff * 1f / Divisions;

                for (var i = 0; i < Divisions; i++)
                {
                    Paint.Color = BackColor.ToSKColor();
                    // The +1 and -1 leave a one-degree gap at the start of each segment.
                    var startAngle = StartAngle + i * divAngle + 1;
                    var sweepAngle = divAngle - 1;
                    path.AddArc(rect, startAngle, sweepAngle);
                    canvas.DrawPath(path, Paint);
                    // Reset keeps the next arc from being appended to the one just drawn.
                    path.Reset();

                    Paint.Color = ProgressColor.ToSKColor();
                    float divProgressAngle;

                    // Progress exactly 100 (after truncation) fills every segment completely.
                    if ((int)Progress == 100)
                    {
                        divProgressAngle = sweepAngle;
                    }
                    else
                    {
                        // Values above 100 wrap by subtracting 100 once.
                        var divProgress = Progress < 100 ? Progress : Progress - 100;
                        var levelProgress = 100f / Divisions;
                        var biggerProgress = divProgress > levelProgress * (i + 1);
                        // Progress 50 with 3 divisions: segment 0 is full; segment 1 gets
                        // (50-33.3)/33.3 = 0.5 of 88 degrees; segment 2 goes negative and is
                        // clamped to 0.
                        var elementProgress = (divProgress - (levelProgress * i)) / levelProgress;
                        divProgressAngle = biggerProgress ? sweepAngle : (elementProgress * (divAngle - 2));

                        if (divProgressAngle < 0) divProgressAngle = 0;
                    }

                    path.AddArc(rect, startAngle, divProgressAngle);
                    canvas.DrawPath(path, Paint);
                    path.Reset();
                }
            }

            canvas.Flush();
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // Only these two property changes trigger a repaint here.
            switch (propertyName)
            {
                case ("Progress"):
                    Invalidate();
                    break;
                case ("PointerValue"):
                    Invalidate();
                    break;
            }
        }
    }
}
