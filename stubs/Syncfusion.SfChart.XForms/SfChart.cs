// Stand-in for the Syncfusion.Xamarin.SfChart package (Syncfusion.SfChart.XForms): a chart view
// with its axes and their styles. When the chart is laid out, a date-time primary axis creates its
// labels (Minimum to Maximum by Interval, in LabelFormat) and raises LabelCreated for each.
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace Syncfusion.SfChart.XForms
{
    /// <summary>
    /// Draws nothing. Each layout pass only makes the primary axis raise LabelCreated once per
    /// label; the secondary axis raises none. A date-time axis gives one label for each Interval
    /// hours or days from Minimum to Maximum, formatted with LabelFormat. It gives none if either
    /// bound is unset or Interval is not positive, and other axes give none.
    /// </summary>
    public class SfChart : View
    {
        public ChartAxis PrimaryAxis { get; set; }
        public RangeAxisBase SecondaryAxis { get; set; }
        public Thickness ChartPadding { get; set; }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            PrimaryAxis?.CreateLabels();
        }
    }

    public abstract class ChartAxis : BindableObject
    {
        public bool IsVisible { get; set; } = true;
        public bool ShowMajorGridLines { get; set; } = true;
        public bool ShowMinorGridLines { get; set; }
        public int MinorTicksPerInterval { get; set; }
        public ChartAxisLabelStyle LabelStyle { get; set; }
        public ChartLineStyle AxisLineStyle { get; set; }
        public ChartAxisTickStyle MajorTickStyle { get; set; }

        public event EventHandler<ChartAxisLabelEventArgs> LabelCreated;

        internal void CreateLabels()
        {
            foreach (var text in LabelTexts())
                LabelCreated?.Invoke(this, new ChartAxisLabelEventArgs { LabelContent = text, LabelStyle = LabelStyle });
        }

        internal virtual IEnumerable<string> LabelTexts() => new string[0];
    }

    public abstract class RangeAxisBase : ChartAxis
    {
    }

    public enum DateTimeIntervalType
    {
        Hours,
        Days,
    }

    public class DateTimeAxis : RangeAxisBase
    {
        public DateTimeIntervalType IntervalType { get; set; }
        public double Interval { get; set; } = 1;
        public DateTime? Minimum { get; set; }
        public DateTime? Maximum { get; set; }

        internal override IEnumerable<string> LabelTexts()
        {
            if (Minimum == null || Maximum == null || Interval <= 0)
                yield break;
            var step = IntervalType == DateTimeIntervalType.Hours ? TimeSpan.FromHours(Interval) : TimeSpan.FromDays(Interval);
            for (var time = Minimum.Value; time <= Maximum.Value; time += step)
                yield return time.ToString(LabelStyle?.LabelFormat);
        }
    }

    public class NumericalAxis : RangeAxisBase
    {
        public double? Interval { get; set; }
        public double? Maximum { get; set; }
    }

    public class ChartAxisLabelEventArgs : EventArgs
    {
        public string LabelContent { get; set; }
        public ChartAxisLabelStyle LabelStyle { get; set; }
    }

    public class ChartCornerRadius
    {
        public ChartCornerRadius(double radius)
        {
        }
    }

    public class ChartLabelStyle
    {
        public string LabelFormat { get; set; }
        public Color TextColor { get; set; }
        public Color BackgroundColor { get; set; }
        public ChartCornerRadius CornerRadius { get; set; }
        public Thickness Margin { get; set; }
    }

    public class ChartAxisLabelStyle : ChartLabelStyle
    {
    }

    public class ChartLineStyle
    {
        public Color StrokeColor { get; set; }
        public double StrokeWidth { get; set; }
    }

    public class ChartAxisTickStyle : ChartLineStyle
    {
    }
}
