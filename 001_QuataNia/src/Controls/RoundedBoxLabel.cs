/*
 * Draws with SkiaSharp a rounded square outline centered in the view, plus a check mark when
 * IsFinished is true. It also draws vertical connector lines from the square to the top edge
 * unless IsFirst is set, and to the bottom edge unless IsLast is set. Changing DayNumber,
 * IsFinished, IsLast, IsFirst or IsActive invalidates the canvas, and the paint pass reads the
 * current values. IsActive also swaps the two private colors between theme resource colors and
 * fixed grays, which the next paint picks up.
 */
using QuataNia.Common;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;

namespace QuataNia.Controls
{
    public class RoundedBoxLabel : ContentView
    {
        public static readonly BindableProperty DayNumberProperty = BindableProperty.Create(
            propertyName: "DayNumber",
            returnType: typeof(int),
            declaringType: typeof(RoundedBoxLabel),
            defaultValue: 1,
            defaultBindingMode: BindingMode.OneWay); 

        public static readonly BindableProperty IsLastProperty = BindableProperty.Create(
           propertyName: "IsLast",
           returnType: typeof(bool),
           declaringType: typeof(RoundedBoxLabel),
           defaultValue: false,
           defaultBindingMode: BindingMode.OneWay);

        public static readonly BindableProperty TopMarginProperty = BindableProperty.Create(
           propertyName: "TopMargin",
           returnType: typeof(float),
           declaringType: typeof(RoundedBoxLabel),
           defaultValue: 0f,
           defaultBindingMode: BindingMode.OneWay);

        public static readonly BindableProperty IsFirstProperty = BindableProperty.Create(
           propertyName: "IsFirst",
           returnType: typeof(bool),
           declaringType: typeof(RoundedBoxLabel),
           defaultValue: false,
           defaultBindingMode: BindingMode.OneWay);

        public static readonly BindableProperty IsFinishedProperty = BindableProperty.Create(
           propertyName: "IsFinished",
           returnType: typeof(bool),
           declaringType: typeof(RoundedBoxLabel),
           defaultValue: false,
           defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// Defaults to true, which matches the active colors that the LinesColor and CheckColor
        /// initializers already set, so the callback only has to run when the value actually
        /// changes.
        /// </summary>
        public static readonly BindableProperty IsActiveProperty = BindableProperty.Create(
           propertyName: "IsActive",
           returnType: typeof(bool),
           declaringType: typeof(RoundedBoxLabel),
           defaultValue: true,
           defaultBindingMode: BindingMode.OneWay,
           propertyChanged: OnIsActivePropertyChanged);

        /// <summary>
        /// Recomputes both colors from the new IsActive value: active uses the SecondaryLightColor
        /// and PrimaryColor resources, inactive uses a fixed light and dark gray. It does not
        /// repaint itself; the repaint comes from OnPropertyChanged.
        /// </summary>
        static void OnIsActivePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = bindable as RoundedBoxLabel;
            if (control == null) return;

            control.LinesColor = control.IsActive ? SKColor.Parse(Utils.GetHexString((Color)Application.Current.Resources["SecondaryLightColor"])) : SKColor.Parse("#d9d9d9");
            control.CheckColor = control.IsActive ? SKColor.Parse(Utils.GetHexString((Color)Application.Current.Resources["PrimaryColor"])) : SKColor.Parse("#4c4c4c");
        }

        public bool IsActive
        {
            get { return (bool)GetValue(IsActiveProperty); }
            set { SetValue(IsActiveProperty, value); }
        }

        public bool IsFinished
        {
            get { return (bool)GetValue(IsFinishedProperty); }
            set { SetValue(IsFinishedProperty, value); }
        }

        public int DayNumber
        {
            get { return (int)GetValue(DayNumberProperty); }
            set { SetValue(DayNumberProperty, value); }
        }

        public bool IsLast
        {
            get { return (bool)GetValue(IsLastProperty); }
            set { SetValue(IsLastProperty, value); }
        }

        public bool IsFirst
        {
            get { return (bool)GetValue(IsFirstProperty); }
            set { SetValue(IsFirstProperty, value); }
        }

        public float TopMargin
        {
            get { return (float)GetValue(TopMarginProperty); }
            set { SetValue(TopMarginProperty, value); }
        }

        /// <summary>
        /// These initializers read Application.Current.Resources at construction, so
        /// Application.Current and both resource keys must exist before any instance is created.
        /// </summary>
        private SKColor LinesColor { get; set; } = SKColor.Parse(Utils.GetHexString((Color)Application.Current.Resources["SecondaryLightColor"]));
        private SKColor CheckColor { get; set; } = SKColor.Parse(Utils.GetHexString((Color)Application.Current.Resources["PrimaryColor"]));

        public RoundedBoxLabel()
        {
            var canvas = new SKCanvasView();
            canvas.PaintSurface += OnCanvasViewPaintSurface;
            Content = canvas;
        }

        /// <summary>
        /// Only the five listed property names trigger a repaint; any other change, including
        /// TopMargin, leaves the canvas as last drawn.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == nameof(DayNumber) || propertyName == nameof(IsFinished) || propertyName == nameof(IsLast) || propertyName == nameof(IsFirst) || propertyName == nameof(IsActive))
                Invalidate();
        }

        /// <summary>
        /// Schedules a repaint of the hosted canvas; if Content is no longer an SKCanvasView, the
        /// cast yields null and nothing happens.
        /// </summary>
        public void Invalidate()
        {
            (Content as SKCanvasView)?.InvalidateSurface();
        }
        private void OnCanvasViewPaintSurface(object sender, SKPaintSurfaceEventArgs args)
        {
            var info = args.Info;
            var surface = args.Surface;
            var canvas = surface.Canvas;

            // Clears to transparent so a previous frame, such as an old check mark, does not
            // remain after IsFinished turns false.
            canvas.Clear();

            var boundsWidth = (float)((SKCanvasView)sender).Width;

            // iconSize is half the square's side; for a 200x300 pixel surface it is 40, giving a
            // rect from x 60 to 140 and y 110 to 190.
            var iconSize = 0.2f * info.Width;
            // Converts device-independent units to pixels: a view 100 units wide painted at 200
            // pixels gives 2, so the 3-unit corner radius becomes 6 pixels and the 2-unit outline
            // 4 pixels.
            var relativeSize = info.Width / boundsWidth;
            var cornerNumber = 3f * relativeSize;
            var rect = new SKRect
            {
                Left = 0.5f * info.Width - iconSize,
                Right = 0.5f * info.Width + iconSize,
                Top = 0.5f * info.Height - iconSize,
                Bottom = 0.5f * info.Height + iconSize
            };

            var linesPaint = new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                Color = LinesColor,
                StrokeWidth = 2 * relativeSize,
                IsAntialias = true
            };

           canvas.DrawRoundRect(rect, cornerNumber, cornerNumber, linesPaint);

            if (IsFinished)
            {
                var whitePaint = new SKPaint
                {
                    Style = SKPaintStyle.Fill,
                    Color = CheckColor,
                    StrokeCap = SKStrokeCap.Round,
                    StrokeWidth = 3 * relativeSize,
                    IsAntialias = true
                };

                // Check points are offsets from the center scaled by half the width; in the
                // 200x300 example they are (80,140), (110,160) and (160,80), so the long stroke
                // reaches past the square's upper-right corner.
                var check = 0.5 * info.Width;
                var p1 = new SKPoint(info.Width / 2 - (float)check * 0.2f, info.Height / 2 - (float)check * 0.1f);
                var p2 = new SKPoint(info.Width / 2 + (float)check * 0.1f, info.Height / 2 + (float)check * 0.1f);
                var p3 = new SKPoint(info.Width / 2 + (float)check * 0.6f, info.Height / 2 - (float)check * 0.7f);

                canvas.DrawLine(p1.X, p1.Y, p2.X, p2.Y, whitePaint);
                canvas.DrawLine(p2.X, p2.Y, p3.X, p3.Y, whitePaint);
            }

            var linesTapedPaint = new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                Color = LinesColor,
                StrokeWidth = 1.5f * relativeSize,
                IsAntialias = true
            };

            // Connectors run along the vertical center line, from the top edge down to the square
            // and from the square down to the bottom edge; IsFirst and IsLast suppress the upper
            // and lower one.
            if (!IsFirst)
                canvas.DrawLine(info.Width / 2, 0, info.Width / 2, rect.Top, linesTapedPaint);

            if (!IsLast)
                canvas.DrawLine(info.Width / 2, rect.Bottom, info.Width / 2, info.Height, linesTapedPaint);

            canvas.Flush();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            var context = BindingContext;
        }
    }
}
