/*
 * Draws a horizontal progress bar on a Skia canvas: a full-width track in NoProgressColor with a
 * ProgressColor segment on top, covering Progress percent of the width. Any change to one of the
 * four drawing properties invalidates the canvas, and the paint handler rebuilds both strokes from
 * the current values.
 */
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;

namespace QuataNia.Controls
{
    public class LinearProgress : ContentView
    {
        public int Progress
        {
            get => (int)GetValue(ProgressProperty);
            set => SetValue(ProgressProperty, value);
        }

        public string ProgressColor
        {
            get => (string)GetValue(ProgressColorProperty);
            set => SetValue(ProgressColorProperty, value);
        }

        public string NoProgressColor
        {
            get => (string)GetValue(NoProgressColorProperty);
            set => SetValue(NoProgressColorProperty, value);
        }

        /// <summary>
        /// Given in layout units; the paint handler multiplies it by the pixel density.
        /// </summary>
        public float Thickness
        {
            get => (float)GetValue(ThicknessProperty);
            set => SetValue(ThicknessProperty, value);
        }

        public static readonly BindableProperty ProgressProperty = BindableProperty.Create("Progress", typeof(int), typeof(LinearProgress), 0, BindingMode.OneWay);

        /// <summary>
        /// Both colour strings go straight to SKColor.Parse, so they must be hex strings it
        /// accepts; named colours are not converted here.
        /// </summary>
        public static readonly BindableProperty ProgressColorProperty = BindableProperty.Create("ProgressColor", typeof(string), typeof(LinearProgress), "#909090", BindingMode.OneWay);

        public static readonly BindableProperty NoProgressColorProperty = BindableProperty.Create("NoProgressColor", typeof(string), typeof(LinearProgress), "#808080", BindingMode.OneWay);

        public static readonly BindableProperty ThicknessProperty = BindableProperty.Create("Thickness", typeof(float), typeof(LinearProgress), 10f, BindingMode.OneWay);

        private SKCanvasView canvasView;

        public LinearProgress()
        {
            BackgroundColor = Xamarin.Forms.Color.Transparent;

            canvasView = new SKCanvasView();
            canvasView.PaintSurface += OnCanvasViewPaintSurface;
            Content = canvasView;
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            if (propertyName == nameof(Progress)
                || propertyName == nameof(ProgressColor)
                || propertyName == nameof(NoProgressColor)
                || propertyName == nameof(Thickness)) Invalidate();
        }

        /// <summary>
        /// Content must stay the SKCanvasView set in the constructor; replacing it with another
        /// view makes this cast throw.
        /// </summary>
        public void Invalidate()
        {
            ((SKCanvasView)Content)?.InvalidateSurface();
        }

        private void OnCanvasViewPaintSurface(object sender, SKPaintSurfaceEventArgs args)
        {
            SKCanvas canvas = args.Surface.Canvas;
            canvas.Clear();

            float width = (float)((SKCanvasView)sender).Width;
            // Pixels per layout unit, e.g. Thickness 10 at scale 3 gives a 30 px stroke.
            var scale = args.Info.Width / width;

            SKPaint noProgressPaint = new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                Color = SKColor.Parse(NoProgressColor),
                StrokeWidth = Thickness * scale,
            };

            SKPaint progressPaint = new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                Color = SKColor.Parse(ProgressColor),
                StrokeWidth = Thickness * scale,
            };

            // Values above 100 are written back to the property, which triggers another
            // invalidation and repaint with the clamped value.
            if (Progress > 100) Progress = 100;

            // Drawing at half the stroke width keeps the bar's top edge flush with the top of the
            // canvas.
            canvas.DrawLine(0, noProgressPaint.StrokeWidth / 2, args.Info.Width, noProgressPaint.StrokeWidth / 2, noProgressPaint);
            // The filled part ends at Progress percent of the pixel width, e.g. 40 on a 300 px
            // canvas ends at 120 px.
            canvas.DrawLine(0, progressPaint.StrokeWidth / 2, args.Info.Width / 100f * Progress, progressPaint.StrokeWidth / 2, progressPaint);
            canvas.Flush();
        }
    }
}
