/*
 * Draws a day marker with SkiaSharp: a circle in the primary theme color, filled when finished and
 * outlined otherwise, with the day number centered inside and vertical connector lines above and
 * below. The bindable properties feed the paint handler, and changes to DayNumber, IsFinished,
 * IsFirstProgram or IsLastProgram invalidate the canvas so it repaints. The canvas view made in
 * the constructor becomes Content, and the property-change handler casts Content back to it.
 */
using QuataNia.Common;
using QuataNia.Dependencies;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;

namespace QuataNia.Controls
{
    public class RoundedLabel : ContentView
    {
        /// <summary>
        /// Defaults to 1, so an unbound marker shows "1".
        /// </summary>
        public static readonly BindableProperty DayNumberProperty = BindableProperty.Create(nameof(DayNumber), typeof(int),
            typeof(ProgramExerciseCell), 1, BindingMode.TwoWay);

        public static readonly BindableProperty IsLastProgramProperty = BindableProperty.Create(nameof(IsLastProgram), typeof(bool),
            typeof(ProgramExerciseCell), default(bool), BindingMode.TwoWay);

        public static readonly BindableProperty TopMarginProperty = BindableProperty.Create(nameof(TopMargin), typeof(float),
            typeof(ProgramExerciseCell), default(float), BindingMode.TwoWay);

        public static readonly BindableProperty IsFirstProgramProperty = BindableProperty.Create(nameof(IsFirstProgram), typeof(bool),
            typeof(ProgramExerciseCell), default(bool), BindingMode.TwoWay);

        public static readonly BindableProperty IsFinishedProperty = BindableProperty.Create(nameof(IsFinished), typeof(bool),
            typeof(ProgramExerciseCell), default(bool), BindingMode.TwoWay);

        public bool IsFinished
        {
            get => (bool)GetValue(IsFinishedProperty);
            set => SetValue(IsFinishedProperty, value);
        }

        public int DayNumber
        {
            get => (int)GetValue(DayNumberProperty);
            set => SetValue(DayNumberProperty, value);
        }

        public bool IsLastProgram
        {
            get => (bool)GetValue(IsLastProgramProperty);
            set => SetValue(IsLastProgramProperty, value);
        }

        public bool IsFirstProgram
        {
            get => (bool)GetValue(IsFirstProgramProperty);
            set => SetValue(IsFirstProgramProperty, value);
        }

        public float TopMargin
        {
            get => (float)GetValue(TopMarginProperty);
            set => SetValue(TopMarginProperty, value);
        }

        /// <summary>
        /// OnPropertyChanged casts Content to SKCanvasView, so Content must stay this canvas view.
        /// </summary>
        public RoundedLabel()
        {
            var canvasView = new SKCanvasView();
            canvasView.PaintSurface += OnCanvasViewPaintSurface;
            Content = canvasView;
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // Only these four properties repaint the surface, so a change to TopMargin alone does
            // not redraw.
            if (propertyName == nameof(DayNumber) || propertyName == nameof(IsFinished) || propertyName == nameof(IsLastProgram) || propertyName == nameof(IsFirstProgram))
            {
                ((SKCanvasView)Content)?.InvalidateSurface();
            }
        }

        void OnCanvasViewPaintSurface(object sender, SKPaintSurfaceEventArgs args)
        {
            var info = args.Info;
            var canvas = args.Surface.Canvas;

            canvas.Clear();

            float size = (float)((SKCanvasView)sender).Width;
            // Converts device-independent units to surface pixels: a view 40 units wide on a
            // 120-pixel surface gives scale 3, so radius 30 px and text size 39 px.
            float scale = args.Info.Width / size;

            float radius = 10 * scale;
            var textSize = 13 * scale;

            // Finished days get a solid disc; unfinished ones get only an outline.
            var style = IsFinished ? SKPaintStyle.Fill : SKPaintStyle.Stroke;
            // The "PrimaryColor" application resource must be defined; it is turned into a hex
            // string, then parsed into an SKColor.
            var fillColor = Utils.GetHexString((Color)Application.Current.Resources["PrimaryColor"]);

            var paint = new SKPaint
            {
                Style = style,
                Color = SKColor.Parse(fillColor)
            };
            canvas.DrawCircle(info.Width / 2, info.Height / 2, radius, paint);

            var txt = DayNumber.ToString();

            var textPaint = new SKPaint
            {
                Color = IsFinished ? SKColors.White : SKColor.Parse(fillColor)
            };
            textPaint.MeasureText(txt);
            textPaint.TextSize = textSize;
            var rect = new SKRect();
            // Measured after TextSize is set, so the bounds match the glyphs as drawn.
            textPaint.MeasureText(txt, ref rect);

            // Bounds are relative to the baseline origin, so subtracting MidX and MidY centers the
            // glyph box: with Top -10 and Bottom 0, MidY is -5 and the baseline sits 5 px below
            // center.
            float x = info.Width / 2 - rect.MidX;
            float y = info.Height / 2 - rect.MidY;

            canvas.DrawText(txt, x, y, textPaint);

            // Lines run from the circle's edge to the surface's top (skipped for the first) and
            // bottom (skipped for the last), so stacked markers join into one continuous line.
            var linePaint = new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                Color = SKColor.Parse(fillColor),
                StrokeWidth = 1 * scale
            };

            //top line
            if (!IsFirstProgram)
                canvas.DrawLine(info.Width / 2, info.Height / 2 - radius, info.Width / 2, 0, linePaint);

            //bottom line
            if (!IsLastProgram)
                canvas.DrawLine(info.Width / 2, info.Height / 2 + radius, info.Width / 2, info.Height, linePaint);

            canvas.Flush();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            var ctx = BindingContext;
        }

    }
}
