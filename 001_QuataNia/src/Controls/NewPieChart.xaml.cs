/*
 * Draws a pie chart and two legend squares with SkiaSharp from a bound PieChartInfo, and shows two
 * labels. Setting Model goes through the OnPropertyChanged override, which invalidates the
 * PieChart surface so that PieChartSurface repaints. Each slice takes its sweep from
 * CalculatePercentages and its color from the Model item at the same index. The legend squares use
 * the colors of the first two items. The formatted-text properties copy their values straight into
 * MotionLabel and StaticLabel through change callbacks, while MotionText and StaticText have no
 * callback here.
 */
using QuataNia.Common;
using QuataNia.Model;
using SkiaSharp;
using SkiaSharp.Extended;
using SkiaSharp.Views.Forms;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuataNia.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewPieChart : ContentView
    {
        /// <summary>
        /// Model has no change callback of its own; the repaint comes from OnPropertyChanged. The
        /// draw handlers read Model without a null check, so it must be set before any surface
        /// paints.
        /// </summary>
        public static readonly BindableProperty ModelProperty = BindableProperty.Create(nameof(Model), typeof (PieChartInfo), typeof(NewPieChart), null, BindingMode.OneWay);

        public static readonly BindableProperty MotionTextProperty = BindableProperty.Create(nameof(MotionText), typeof(string), typeof(NewPieChart), null, BindingMode.OneWay);

        public static readonly BindableProperty StaticTextProperty = BindableProperty.Create(nameof(StaticText), typeof(string), typeof(NewPieChart), null, BindingMode.OneWay);

        /// <summary>
        /// Whenever this value changes, including to null, the callback writes the new
        /// FormattedString into MotionLabel.
        /// </summary>
        public static readonly BindableProperty MotionFormattedTextProperty =
            BindableProperty.Create(nameof(MotionFormattedText), typeof(FormattedString), typeof(NewPieChart),null, BindingMode.OneWay, null, 
                propertyChanged:MotionFormattedTextPropertyChanged);

        /// <summary>
        /// This mirrors MotionFormattedTextProperty but targets StaticLabel.
        /// </summary>
        public static readonly BindableProperty StaticFormattedTextProperty =
            BindableProperty.Create(nameof(StaticFormattedText), typeof(FormattedString), typeof(NewPieChart), null, BindingMode.OneWay, null,
                propertyChanged: StaticFormattedTextPropertyChanged);

        public PieChartInfo Model
        {
            get
            {
                return (PieChartInfo)GetValue(ModelProperty);
            }
            set
            {
                SetValue(ModelProperty, value);
            }
        }

        public string MotionText
        {
            get
            {
                return (string)GetValue(MotionTextProperty);
            }
            set
            {
                SetValue(MotionTextProperty, value);
            }
        }

        public string StaticText
        {
            get
            {
                return (string)GetValue(StaticTextProperty);
            }
            set
            {
                SetValue(StaticTextProperty, value);
            }
        }

        private static void MotionFormattedTextPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if(bindable is NewPieChart pieChartView)
            {
                pieChartView.MotionLabel.FormattedText = (FormattedString)newValue;
            }
        }

        public FormattedString MotionFormattedText
        {
            get
            {
                return (FormattedString)GetValue(MotionFormattedTextProperty);
            }
            set
            {
                SetValue(MotionFormattedTextProperty, value);
            }
        }

        private static void StaticFormattedTextPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is NewPieChart pieChartView)
            {
                pieChartView.StaticLabel.FormattedText = (FormattedString)newValue;
            }
        }

        public FormattedString StaticFormattedText
        {
            get
            {
                return (FormattedString)GetValue(StaticFormattedTextProperty);
            }
            set
            {
                SetValue(StaticFormattedTextProperty, value);
            }
        }

        SKCanvas ReturnCanvas(SKPaintSurfaceEventArgs fromArgs) => fromArgs.Surface.Canvas;

        public NewPieChart()
        {
			InitializeComponent();
            GestureRecognizers.Add(new TapGestureRecognizer(HandleClick));
		}

		private void HandleClick(View arg1, object arg2)
		{
		}

		private void PieChartSurface(object sender, SKPaintSurfaceEventArgs e)
		{
            // The radius is half the surface height shrunk by the given fraction, and the halving
            // uses integer division. For example, a height of 401 gives 200, and 200 * (1 - 0.05)
            // = 190.
            float GetRadius(float fromHeightPercentage) => e.Info.Height / 2 * (1 - fromHeightPercentage);
			if (sender is SKCanvasView CanvasView)
			{
				float LeftTop = GetRadius(0.05f);
                // Slice i is colored from Model.Items[i], so Items needs at least as many entries
                // as this list.
                List<float> percentages = Model.CalculatePercentages();
				float arcStart = 0;

				SKCanvas InCanvas = ReturnCanvas(e);
				// The origin moves to the surface center so that every sector can be built around
				// 0,0.
				InCanvas.Translate(e.Info.Width / 2f, e.Info.Height / 2f);
                InCanvas.Clear();
				using (SKPath path = new SKPath())
				{
					for (int i = 0; i < percentages.Count; i++)
					{
						SKPaint paint = new SKPaint
						{
							IsAntialias = true,
							Color = ParseColorString(Model.Items[i].Color)
						};

						// Each sector starts where the previous one ended because arcStart
						// accumulates below. An inner radius of 0 makes each sector a solid wedge
						// rather than a ring segment.
						SKPath arcPath = SKGeometry.CreateSectorPath(arcStart, arcStart + percentages[i], LeftTop, 0, 0, 3);

						arcStart += percentages[i];
						path.AddPath(arcPath, SKPathAddMode.Append);
						InCanvas.DrawPath(arcPath, paint);
						// Each paint is disposed per slice because a new one is created on every
						// pass through the loop.
						paint.Dispose();
					}
                }

                InCanvas.Flush();
			}
		}

		private void InMotionLegendBrick(object sender, SKPaintSurfaceEventArgs e)
		{
			SKCanvasView InLegendBrick = sender as SKCanvasView;
			// The index selects Model.Items[0], so the swatch always matches the first slice's
			// color.
			DrawRect(InLegendBrick, e, 0); // this is the "in motion" color
		}

		private void InStaticLegendBrick(object sender, SKPaintSurfaceEventArgs e)
		{
			SKCanvasView InLegendBrick = sender as SKCanvasView;
			// This uses Model.Items[1], so Items must hold at least two entries before the legend
			// paints.
			DrawRect(InLegendBrick, e, 1); // this is the "static" color
		}

		private void DrawRect(SKCanvasView insideCanvasView, SKPaintSurfaceEventArgs withInfo, int forLegendIndex)
		{
			if (insideCanvasView != null)
			{
				SKCanvas InCanvas = ReturnCanvas(withInfo);
                InCanvas.Clear();
				using SKPaint paint = new SKPaint
				{
					IsAntialias = true,
					Color = ParseColorString(Model.Items[forLegendIndex].Color),
                    Style = SKPaintStyle.Fill
				};
				SKRect rect = SKRect.Create(0, 0, withInfo.Info.Width, withInfo.Info.Width); // Assuming this is a square
				InCanvas.DrawRect(rect, paint);
				InCanvas.Flush();
			}
		}

		protected override void OnPropertyChanged(string propertyName = null)
        {
			base.OnPropertyChanged(propertyName);
			// Only reassigning Model triggers a repaint, so changing items inside the same
			// PieChartInfo does not redraw the pie. The legend surfaces are not invalidated here.
			if (propertyName == ModelProperty.PropertyName)
			{
				PieChart?.InvalidateSurface();
			}
        }

        /// <summary>
        /// A string containing '#' goes straight to SKColor.Parse. Any other string, such as a
        /// named color like "Red", is converted by Xamarin's ColorTypeConverter, then turned into
        /// hex by Utils.GetHexString and parsed. The string must not be null because Contains is
        /// called on it first.
        /// </summary>
        SKColor ParseColorString(string color)
        {
            if(!color.Contains("#"))
            {
                Color myColor = (Color)(new ColorTypeConverter()).ConvertFromInvariantString(color);
                string hex = Utils.GetHexString(myColor);
                return SKColor.Parse(hex);
            }

            return SKColor.Parse(color);
        }

    }
}
