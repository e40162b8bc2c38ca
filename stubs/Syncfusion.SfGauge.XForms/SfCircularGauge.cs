// Stand-in for the Syncfusion.Xamarin.SfGauge package (Syncfusion.SfGauge.XForms): a circular gauge
// view with its scales and pointers. When scales are set, each scale creates its labels and raises
// LabelCreated for each, so handlers can change the text shown.
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;

namespace Syncfusion.SfGauge.XForms
{
    /// <summary>
    /// Draws nothing. Only setting Scales makes each scale raise LabelCreated, once per
    /// CustomLabels value, with the value followed by LabelPostfix as its text. Nothing is raised
    /// when ShowLabels is off or CustomLabels is null, nor for scales added to the collection or
    /// changed afterwards.
    /// </summary>
    public class SfCircularGauge : View
    {
        ObservableCollection<Scale> scales;

        public ObservableCollection<Scale> Scales
        {
            get => scales;
            set
            {
                scales = value;
                foreach (var scale in scales ?? Enumerable.Empty<Scale>())
                    scale.CreateLabels();
            }
        }
    }

    public class Scale : BindableObject
    {
        public double StartAngle { get; set; }
        public double SweepAngle { get; set; }
        public bool ShowRim { get; set; } = true;
        public bool ShowLabels { get; set; } = true;
        public bool ShowTicks { get; set; } = true;
        public double RadiusFactor { get; set; } = 1;
        public double RimThickness { get; set; }
        public Color RimColor { get; set; }
        public Color LabelColor { get; set; }
        public double LabelOffset { get; set; }
        public double LabelFontSize { get; set; }
        public string LabelPostfix { get; set; }
        public double[] CustomLabels { get; set; }
        public double MinorTicksPerInterval { get; set; }
        public TickSettings MajorTickSettings { get; set; }
        public ObservableCollection<Pointer> Pointers { get; set; } = new ObservableCollection<Pointer>();

        public event EventHandler<LabelCreatedEventArgs> LabelCreated;

        internal void CreateLabels()
        {
            if (!ShowLabels || CustomLabels == null)
                return;
            foreach (var value in CustomLabels)
                LabelCreated?.Invoke(this, new LabelCreatedEventArgs { LabelContent = value + LabelPostfix });
        }
    }

    public class LabelCreatedEventArgs : EventArgs
    {
        public string LabelContent { get; set; }
    }

    public class TickSettings : BindableObject
    {
        public double Offset { get; set; }
        public Color Color { get; set; }
    }

    public class Range : BindableObject
    {
    }

    public abstract class Pointer : BindableObject
    {
        public static readonly BindableProperty ValueProperty = BindableProperty.Create(nameof(Value), typeof(double), typeof(Pointer), 0d);
        public static readonly BindableProperty EnableAnimationProperty = BindableProperty.Create(nameof(EnableAnimation), typeof(bool), typeof(Pointer), true);

        public double Value { get => (double)GetValue(ValueProperty); set => SetValue(ValueProperty, value); }
        public bool EnableAnimation { get => (bool)GetValue(EnableAnimationProperty); set => SetValue(EnableAnimationProperty, value); }
        public Color Color { get; set; }
        public double Offset { get; set; }
        public double AnimationDuration { get; set; }
    }

    public class RangePointer : Pointer
    {
        public double RangeStart { get; set; }
        public double Thickness { get; set; }
    }

    public enum MarkerShape
    {
        InvertedTriangle,
    }

    public class MarkerPointer : Pointer
    {
        public MarkerShape MarkerShape { get; set; }
        public double MarkerWidth { get; set; }
        public double MarkerHeight { get; set; }
    }
}
