/*
 * Renders LinearProgress through its SkiaSharp canvas without a screen and reads back pixel
 * colours to see how far the bar is filled.
 */
using System.Linq;
using QuataNia.Controls;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;
using Xunit;

namespace QuataNia.Tests
{
    public class LinearProgressTests
    {
        // Sizes the bar's canvas 100 units wide (no platform lays out children here) and reads the
        // second pixel row of what it drew last.
        static SKColor[] DrawnRow(int progress)
        {
            // Red for progress and blue for the rest make each pixel's part plain.
            var bar = new LinearProgress { ProgressColor = "#FF0000", NoProgressColor = "#0000FF", Progress = progress };
            SKColor[] row = null;
            var canvas = (SKCanvasView)bar.Content;
            canvas.PaintSurface += (sender, e) =>
            {
                using var bitmap = SKBitmap.FromImage(e.Surface.Snapshot());
                row = Enumerable.Range(0, bitmap.Width).Select(x => bitmap.GetPixel(x, 1)).ToArray();
            };
            // The paint handler fills row while Layout runs, so row is set by the time it is
            // returned.
            canvas.Layout(new Rectangle(0, 0, 100, 20));
            return row;
        }

        [Fact]
        public void BarFillsFromTheLeftInProportionToProgressUpToOneHundred()
        {
            var row = DrawnRow(45);
            // At 45 of 100 units pixel 44 is inside the filled part and pixel 46 outside it; 150
            // is capped, so the whole row is red.
            Assert.Equal(SKColors.Red, row[44]);
            Assert.Equal(SKColors.Blue, row[46]);
            Assert.All(DrawnRow(150), pixel => Assert.Equal(SKColors.Red, pixel));
        }
    }
}
