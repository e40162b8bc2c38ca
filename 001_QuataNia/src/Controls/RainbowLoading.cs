/*
 * Draws a ring stroked with a sweep gradient and turns it by advancing an angle on a timer.
 * Attaching the view to a parent starts a 50 ms timer that adds 18 degrees and invalidates, which
 * makes one full turn per second. Changing ProgressColors redraws at once, and a null or empty
 * list falls back to six rainbow colours.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;

namespace QuataNia.Controls
{
    /// <summary>
    /// A spinning ring shaded through ProgressColors, turning while the view is on screen.
    /// </summary>
    public class RainbowLoading : CanvasContentView
    {
        public static readonly BindableProperty ProgressColorsProperty =
            BindableProperty.Create(nameof(ProgressColors), typeof(List<Color>), typeof(RainbowLoading), null, BindingMode.OneWay, propertyChanged: Redraw);

        public List<Color> ProgressColors
        {
            get => (List<Color>)GetValue(ProgressColorsProperty);
            set => SetValue(ProgressColorsProperty, value);
        }

        private float rotation;
        /// <summary>
        /// This is set false when the timer stops, so attaching the view again starts a new timer
        /// while a running one is never doubled.
        /// </summary>
        private bool spinning;

        public RainbowLoading()
        {
            WidthRequest = HeightRequest = 40;
        }

        protected override void OnParentSet()
        {
            base.OnParentSet();
            if (Parent == null || spinning)
                return;
            spinning = true;
            // Stops by itself once the view has left its parent.
            Device.StartTimer(TimeSpan.FromMilliseconds(50), () =>
            {
                rotation = (rotation + 18) % 360;
                Invalidate();
                return spinning = Parent != null;
            });
        }

        protected override void Draw(SKCanvas canvas, SKImageInfo info, float scale)
        {
            var colors = (ProgressColors?.Count > 0 ? ProgressColors : new List<Color> { Color.Red, Color.Orange, Color.Yellow, Color.Green, Color.Blue, Color.Violet })
                .Select(c => c.ToSKColor()).ToList();
            // The transparent last stop makes the ring fade out toward the end of its sweep
            // instead of joining back to the first colour.
            colors.Add(SKColors.Transparent);
            var stroke = 4 * scale;
            var center = new SKPoint(info.Width / 2f, info.Height / 2f);
            // Half the shorter side minus the stroke keeps the whole stroke inside the canvas; the
            // default 40 by 40 at scale 1 gives a radius of 16.
            var radius = Math.Min(info.Width, info.Height) / 2f - stroke;

            canvas.RotateDegrees(rotation, center.X, center.Y);
            using var paint = new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                StrokeWidth = stroke,
                IsAntialias = true,
                Shader = SKShader.CreateSweepGradient(center, colors.ToArray()),
            };
            canvas.DrawCircle(center, radius, paint);
        }
    }
}
