/*
 * Draws a progress ring on a Skia canvas. A back arc covers the clockwise sweep from StartAngle to
 * EndAngle, and a second arc with the same start covers Progress's share of that sweep. Changing
 * any of the six drawing properties invalidates the canvas. The PaintSurface handler recomputes
 * all geometry from the current pixel size on every paint, so nothing but the shared Paint object
 * carries over between paints. Diameter only sets the size requests.
 */
using System;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;

namespace QuataNia.Controls
{
    /// <summary>
    /// A ring drawn from StartAngle to EndAngle (degrees, clockwise, 0 at three o'clock): the
    /// back arc in BackColor and, over it, the share Progress of 100 in ProgressColor.
    /// </summary>
    public class CircularProgress : ContentView
    {
        /// <summary>
        /// Read as a percentage. Values outside 0 to 100 are stored as given and clamped only when
        /// the arc is drawn, so 150 shows a full sweep.
        /// </summary>
        public static readonly BindableProperty ProgressProperty =
            BindableProperty.Create(nameof(Progress), typeof(float), typeof(CircularProgress), 0f, BindingMode.OneWay);

        public static readonly BindableProperty ProgressColorProperty =
            BindableProperty.Create(nameof(ProgressColor), typeof(Color), typeof(CircularProgress), Color.FromHex("#029fb4"), BindingMode.OneWay);

        /// <summary>
        /// Eight-digit hex, so the colour carries its own alpha.
        /// </summary>
        public static readonly BindableProperty BackColorProperty =
            BindableProperty.Create(nameof(BackColor), typeof(Color), typeof(CircularProgress), Color.FromHex("#1A313435"), BindingMode.OneWay);

        /// <summary>
        /// With the default end of 45, the clockwise sweep is 270 degrees and the gap is centred at
        /// six o'clock.
        /// </summary>
        public static readonly BindableProperty StartAngleProperty =
            BindableProperty.Create(nameof(StartAngle), typeof(float), typeof(CircularProgress), 135f, BindingMode.OneWay);

        public static readonly BindableProperty EndAngleProperty =
            BindableProperty.Create(nameof(EndAngle), typeof(float), typeof(CircularProgress), 45f, BindingMode.OneWay);

        public static readonly BindableProperty ThicknessProperty =
            BindableProperty.Create(nameof(Thickness), typeof(float), typeof(CircularProgress), 10f, BindingMode.OneWay);

        /// <summary>
        /// -1 matches the unset value of WidthRequest and HeightRequest. As a default it never
        /// reaches propertyChanged, so both requests change only once Diameter is set.
        /// </summary>
        public static readonly BindableProperty DiameterProperty =
            BindableProperty.Create(nameof(Diameter), typeof(double), typeof(CircularProgress), -1d, BindingMode.OneWay,
                propertyChanged: (b, o, n) => ((CircularProgress)b).HeightRequest = ((CircularProgress)b).WidthRequest = (double)n);

        public float Progress
        {
            get => (float)GetValue(ProgressProperty);
            set => SetValue(ProgressProperty, value);
        }

        public Color ProgressColor
        {
            get => (Color)GetValue(ProgressColorProperty);
            set => SetValue(ProgressColorProperty, value);
        }

        public Color BackColor
        {
            get => (Color)GetValue(BackColorProperty);
            set => SetValue(BackColorProperty, value);
        }

        public float StartAngle
        {
            get => (float)GetValue(StartAngleProperty);
            set => SetValue(StartAngleProperty, value);
        }

        public float EndAngle
        {
            get => (float)GetValue(EndAngleProperty);
            set => SetValue(EndAngleProperty, value);
        }

        /// <summary>
        /// The stroke width in view units.
        /// </summary>
        public float Thickness
        {
            get => (float)GetValue(ThicknessProperty);
            set => SetValue(ThicknessProperty, value);
        }

        /// <summary>
        /// Requests a square of this size.
        /// </summary>
        public double Diameter
        {
            get => (double)GetValue(DiameterProperty);
            set => SetValue(DiameterProperty, value);
        }

        /// <summary>
        /// Reused by every paint; the handler sets style, antialiasing, width and colour again each
        /// time before drawing.
        /// </summary>
        protected SKPaint Paint { get; } = new SKPaint();

        public CircularProgress()
        {
            BackgroundColor = Color.Transparent;
            var canvasView = new SKCanvasView();
            canvasView.PaintSurface += (sender, e) => OnCanvasViewPaintSurface(sender, e);
            Content = canvasView;
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // Only these six trigger a repaint; Diameter acts through the size requests and layout
            // instead.
            if (propertyName == nameof(Progress)
                || propertyName == nameof(ProgressColor)
                || propertyName == nameof(BackColor)
                || propertyName == nameof(StartAngle)
                || propertyName == nameof(EndAngle)
                || propertyName == nameof(Thickness)) Invalidate();
        }

        public void Invalidate()
        {
            (Content as SKCanvasView)?.InvalidateSurface();
        }

        /// <summary>
        /// A margin of the given share of a length in pixels, e.g. 0.05 of 200 is 10.
        /// </summary>
        public float GetMargin(float share, int length) => share * length;

        /// <summary>
        /// The sweep from startAngle to endAngle in degrees, going clockwise or counterclockwise;
        /// always in (0, 360], so equal ends make a full ring (0 to 360 is 360, 135 to 45 clockwise
        /// is 270 and counterclockwise 90).
        /// </summary>
        public float GetAnglesDiff(float startAngle, float endAngle, bool clockwise)
        {
            // The C# % operator keeps the sign of the left operand: 45 - 135 gives -90, which the
            // next line lifts to 270.
            var diff = (clockwise ? endAngle - startAngle : startAngle - endAngle) % 360;
            // Zero becomes 360, so equal ends draw a whole ring rather than nothing.
            if (diff <= 0) diff += 360;
            return diff;
        }

        /// <summary>
        /// The part of the clockwise sweep that Progress (0 to 100, clamped) fills.
        /// </summary>
        public float GetProgressAngle() => GetAnglesDiff(StartAngle, EndAngle, true) * Math.Clamp(Progress, 0, 100) / 100f;

        protected virtual void OnCanvasViewPaintSurface(object sender, SKPaintSurfaceEventArgs e)
        {
            var canvas = e.Surface.Canvas;
            canvas.Clear();

            // Pixels per view unit, so Thickness keeps its size on any screen.
            var scale = e.Info.Width / (float)((SKCanvasView)sender).Width;
            // Example: a canvas 300 pixels wide in a view 100 units wide gives scale 3, so
            // Thickness 10 becomes a 30-pixel stroke.
            var stroke = Thickness * scale;
            // The stroke straddles the path, so the arc's rectangle is shrunk by one full stroke.
            // For a 300 by 300 canvas and stroke 30, the rectangle runs from 15 to 285 and the
            // outer edge of the stroke just meets the canvas border.
            var size = Math.Min(e.Info.Width, e.Info.Height) - stroke;
            var rect = new SKRect(
                (e.Info.Width - size) / 2, (e.Info.Height - size) / 2,
                (e.Info.Width + size) / 2, (e.Info.Height + size) / 2);

            Paint.Style = SKPaintStyle.Stroke;
            Paint.IsAntialias = true;
            Paint.StrokeWidth = stroke;

            using (var path = new SKPath())
            {
                Paint.Color = BackColor.ToSKColor();
                path.AddArc(rect, StartAngle, GetAnglesDiff(StartAngle, EndAngle, true));
                canvas.DrawPath(path, Paint);
                // Clears the back arc from the path so the progress pass draws only its own arc.
                path.Reset();

                Paint.Color = ProgressColor.ToSKColor();
                // Uses the back arc's start angle, so progress grows clockwise from StartAngle;
                // Progress 50 with the default angles sweeps 135 degrees.
                path.AddArc(rect, StartAngle, GetProgressAngle());
                canvas.DrawPath(path, Paint);
            }

            canvas.Flush();
        }
    }
}
