/*
 * Draws a pie chart with a legend on a SkiaSharp canvas inside a Xamarin.Forms view. The canvas
 * paint handler reads the bound Model, draws one sector per value from CalculatePercentages, and
 * pairs each value with the Items entry at the same position for its color and legend text. Any
 * property change on the view invalidates the canvas, so changing Model triggers a repaint.
 */
using System;
using SkiaSharp;
using SkiaSharp.Extended;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;

namespace QuataNia.Controls
{
    public class PieChart : ContentView
    {
        /// <summary>
        /// Changes to this property reach OnPropertyChanged, which triggers the redraw.
        /// </summary>
        public static readonly BindableProperty ModelProperty = BindableProperty.Create(nameof(Model), typeof(Model.PieChartInfo), typeof(PieChart));

        public Model.PieChartInfo Model
        {
            get => (Model.PieChartInfo)GetValue(ModelProperty);
            set { SetValue(ModelProperty, value); }
        }

        public PieChart()
        {
            var canvasView = new SKCanvasView();
            canvasView.PaintSurface += OnCanvasViewPaintSurface;

            Content = canvasView;
        }

        void OnCanvasViewPaintSurface(Object sender, SKPaintSurfaceEventArgs e)
        {
            if (Model == null) {
                return;
            }

            var valueList = Model.CalculatePercentages();
            var canvas = e.Surface.Canvas;
            var pieChart = (SKCanvasView)sender;
            var systemWidth = (float)pieChart.Width;
            var systemHeight = (float) pieChart.Height;

            // Pixel width divided by layout width gives the screen density; for example, 1080
            // pixels over 360 units gives 3.
            var scaleRatio = e.Info.Width / systemWidth;

            // At density 3, scaleDouble is 1 and scaleSection is 1. At density 2, scaleDouble is
            // 1.5, so scaleSection is capped at 1.2. The legend sizes below divide by scaleDouble.
            var scaleDouble = 3 / scaleRatio;
            var scaleSection = scaleDouble > 1 ? 1.2f : scaleDouble;
            canvas.Clear();

            var pathRadius = Math.Min(e.Info.Width / 2f, e.Info.Height / 2f) / scaleSection;

            var allPath = new SKPath();

            float startAngle = 0;
            int index = 0;
            // The origin moves to a quarter of the width, so the pie sits left of center and the
            // legend sits to its right.
            canvas.Translate( e.Info.Width / 4f, e.Info.Height / 2f);
            foreach(var endAngle in valueList)
            {
                    // Each value is a fraction of the whole: it widens the sector here and is
                    // multiplied by 100 for the label.
                    var path = SkiaSharp.Extended.SKGeometry.CreateSectorPath(startAngle + 0, startAngle + endAngle , pathRadius *0.9f, 0, 3f, 3f);
                    startAngle = startAngle + endAngle;

                    allPath.AddPath(path);
                    var color = ParseColorString(Model.Items[index].Color);

                    var paint = new SKPaint { IsAntialias = true, Color = color };

                    canvas.DrawPath(path, paint);

                    var legend = Model.Items[index].Legend;

                    var legendPercentage = $"{Math.Round(endAngle * 100, MidpointRounding.ToEven)}%";
                    var squareX = (e.Info.Width / 3f) - (30 / scaleDouble);
                    // With scaleDouble 1, the first row starts 90 pixels below the top edge and
                    // each later row is 70 pixels lower.
                    var squareY = -1 * (e.Info.Height / 2f / scaleDouble) + (70 / scaleDouble) * (index + 1) + 20 / scaleDouble;
                    var squareWidthHeight = 50 / scaleDouble;
                    canvas.DrawSquare(squareX, squareY, squareWidthHeight, paint);

                    var legendText = new SKPaint
                    {
                        TextSize = 38 / scaleDouble,
                        FakeBoldText = true,
                        Color = ParseColorString(Model.LegendColor),
                        IsAntialias = true,
                    };

                canvas.DrawText(legendPercentage + " " + legend, squareX + squareWidthHeight, squareY + 14 / scaleDouble, legendText);

                index++;
            }
        }
        private SkiaSharp.SKColor ParseColorString(string color)
        {
            // Named colors such as "Red" go through the Forms converter and become hex before
            // SkiaSharp parses them.
            if (!color.Contains("#"))
            {
                var hexColor = QuataNia.Common.Utils.GetHexString((Color)new ColorTypeConverter().ConvertFromInvariantString(color));
                return SKColor.Parse(hexColor);
            }

            return SKColor.Parse(color);
        }
        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if (Content is SKCanvasView canvasView)
            {
                canvasView.InvalidateSurface();  // Redraw SKCanvasView with new settings
            }
        }
    }
}
