/*
 * Checks the angle arithmetic of CircularProgress and its drawing, using the control alone with no
 * running app. The first test calls the angle helpers directly; the second captures the SkiaSharp
 * surface the control paints and samples pixels on the ring.
 */
using System;
using QuataNia.Controls;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;
using Xunit;

namespace QuataNia.Tests
{
    public class CircularProgressTests
    {
        [Fact]
        public void ArcRunsClockwiseFromStartToEndAndProgressFillsItsShare()
        {
            var ring = new CircularProgress { StartAngle = 135, EndAngle = 45, Progress = 50 };
            // Going clockwise from 135 to 45 spans 270 degrees; going the other way spans 90.
            Assert.Equal(270, ring.GetAnglesDiff(135, 45, true));
            Assert.Equal(90, ring.GetAnglesDiff(135, 45, false));
            Assert.Equal(360, ring.GetAnglesDiff(0, 360, true));
            // Progress is a percentage of the arc: 50% of 270 gives 135.
            Assert.Equal(135, ring.GetProgressAngle());
            ring.Progress = 150;
            // 150% is capped at the full 270-degree arc.
            Assert.Equal(270, ring.GetProgressAngle());
        }

        [Fact]
        public void RingIsDrawnInProgressColourUpToTheProgressAngleAndInBackColourAfter()
        {
            var ring = new CircularProgress
            {
                StartAngle = 0, EndAngle = 360, Progress = 25, Thickness = 10,
                ProgressColor = Color.Red, BackColor = Color.Blue,
            };
            SKBitmap drawn = null;
            var canvas = (SKCanvasView)ring.Content;
            // Each paint replaces the snapshot, so the pixels sampled come from the last paint.
            canvas.PaintSurface += (sender, e) => drawn = SKBitmap.FromImage(e.Surface.Snapshot());
            // No platform lays out children here, so the canvas is sized directly.
            canvas.Layout(new Rectangle(0, 0, 100, 100));

            // On the ring (radius 45 round the centre), 45 degrees clockwise from three o'clock
            // is in the first quarter; 135 degrees is not.
            SKColor At(double degrees) => drawn.GetPixel(
                (int)Math.Round(50 + 45 * Math.Cos(degrees * Math.PI / 180)),
                (int)Math.Round(50 + 45 * Math.Sin(degrees * Math.PI / 180)));
            // 25% of a 360-degree ring fills the first 90 degrees, so 45 falls inside the progress
            // and 135 falls after it.
            Assert.Equal(SKColors.Red, At(45));
            Assert.Equal(SKColors.Blue, At(135));
        }
    }
}
