using System.Collections.Generic;
using System.Linq;
using QuataNia.Controls;
using QuataNia.Model;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace QuataNia.Tests
{
    public class NewPieChartTests
    {
        [Fact]
        public void PieDrawsEachItemAsAWedgeOfItsShareInItsColour()
        {
            // The chart's labels need the platform's named font sizes.
            Device.PlatformServices = new AndroidPlatformServices();
            var chart = new NewPieChart
            {
                Model = new PieChartInfo
                {
                    Items = new List<PieChartItem> { new PieChartItem { Value = 1, Color = "#FF0000" }, new PieChartItem { Value = 3, Color = "Blue" } },
                },
            };
            var pie = chart.FindByName<SKCanvasView>("PieChart");
            List<SKColor> pixels = null;
            pie.PaintSurface += (sender, e) =>
            {
                using var bitmap = SKBitmap.FromImage(e.Surface.Snapshot());
                pixels = bitmap.Pixels.ToList();
            };
            // No platform lays out children here, so the pie's canvas is sized directly.
            pie.Layout(new Rectangle(0, 0, 200, 200));

            // One item of four is red and three are blue (a colour name); the corner is outside the pie.
            var red = pixels.Count(p => p == SKColors.Red);
            var blue = pixels.Count(p => p == SKColors.Blue);
            Assert.InRange(blue / (double)red, 2.9, 3.1);
            Assert.Equal(SKColors.Empty, pixels[0]);
        }
    }
}
