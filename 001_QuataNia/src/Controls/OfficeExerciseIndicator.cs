/*
 * Paints a horizontal exercise gauge on the canvas supplied by the base view. Each of the three
 * bindable properties triggers a redraw when it changes, and Draw paints from scratch each time.
 * It draws a faint full-width track, then a band from the TargetFrom share to the right end, then
 * the round marker placed by PositionValue, but only while the position is active. The marker
 * takes the accent colour while the value is in the band, and in backward mode the whole drawing
 * is mirrored.
 */
using System;
using QuataNia.Enums;
using SkiaSharp;
using Xamarin.Forms;

namespace QuataNia.Controls
{
    /// <summary>
    /// How far the user has moved into an exercise position: a track with the target zone at
    /// its end and a marker at PositionValue (0 to 100, the target from 80 on). Backward
    /// stretching runs from right to left. Until IsPositionActive (calibration done) it is grey.
    /// </summary>
    public class OfficeExerciseIndicator : CanvasContentView
    {
        /// <summary>
        /// Start of the target band on the 0 to 100 scale; it both places the band and decides the
        /// marker colour.
        /// </summary>
        public const double TargetFrom = 80;

        public static readonly BindableProperty ViewModeProperty =
            BindableProperty.Create(nameof(ViewMode), typeof(OfficeExerciseIndicatorMode), typeof(OfficeExerciseIndicator), OfficeExerciseIndicatorMode.Stretching, BindingMode.OneWay, propertyChanged: Redraw);

        public static readonly BindableProperty IsPositionActiveProperty =
            BindableProperty.Create(nameof(IsPositionActive), typeof(bool), typeof(OfficeExerciseIndicator), false, BindingMode.OneWay, propertyChanged: Redraw);

        public static readonly BindableProperty PositionValueProperty =
            BindableProperty.Create(nameof(PositionValue), typeof(double), typeof(OfficeExerciseIndicator), 0d, BindingMode.OneWay, propertyChanged: Redraw);

        public OfficeExerciseIndicatorMode ViewMode
        {
            get => (OfficeExerciseIndicatorMode)GetValue(ViewModeProperty);
            set => SetValue(ViewModeProperty, value);
        }

        public bool IsPositionActive
        {
            get => (bool)GetValue(IsPositionActiveProperty);
            set => SetValue(IsPositionActiveProperty, value);
        }

        public double PositionValue
        {
            get => (double)GetValue(PositionValueProperty);
            set => SetValue(PositionValueProperty, value);
        }

        protected override void Draw(SKCanvas canvas, SKImageInfo info, float scale)
        {
            var thickness = 12 * scale;
            var y = info.Height / 2f;
            // Insetting both ends by the thickness keeps the round caps and the marker, whose
            // radius equals the thickness, inside the canvas.
            var left = thickness;
            var right = info.Width - thickness;
            if (ViewMode == OfficeExerciseIndicatorMode.BackwardStretching)
            {
                // Mirrors the picture, so the track fills from the right.
                canvas.Scale(-1, 1, info.Width / 2f, 0);
            }

            // Out-of-range values are clamped, so the marker stops at the ends: 130 draws at the
            // right end and -5 at the left.
            var share = (float)(Math.Clamp(PositionValue, 0, 100) / 100);
            // This uses the unclamped value, so anything from 80 up, including values over 100,
            // counts as in the target.
            var inTarget = IsPositionActive && PositionValue >= TargetFrom;
            using var paint = new SKPaint { IsAntialias = true, StrokeWidth = thickness, StrokeCap = SKStrokeCap.Round };

            paint.Color = SKColor.Parse("#1A313435");
            canvas.DrawLine(left, y, right, y, paint);
            paint.Color = SKColor.Parse(IsPositionActive ? "#4D049caf" : "#d9d9d9");
            canvas.DrawLine(left + (right - left) * (float)(TargetFrom / 100), y, right, y, paint);

            if (!IsPositionActive)
                return;
            paint.Color = SKColor.Parse(inTarget ? "#049caf" : "#313435");
            canvas.DrawCircle(left + (right - left) * share, y, thickness, paint);
        }
    }
}
