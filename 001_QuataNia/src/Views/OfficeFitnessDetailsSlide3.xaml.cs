/*
 * Builds a ring gauge that shows a fixed 75 percent value. A half-transparent white full-circle
 * rim carries two colored arcs, and a bold "75" is paired with a smaller "%" as label text. The
 * gauge scale is put together in code after InitializeComponent has run.
 */
namespace QuataNia.Views
{
    using System.Collections.ObjectModel;
    using Syncfusion.SfGauge.XForms;
    using Xamarin.Forms;

    public partial class OfficeFitnessDetailsSlide3 : ContentView
    {
        /// <summary>
        /// A new FormattedString is built on every get. The "75" here is a separate literal from
        /// the pointer values, so changing one does not update the other.
        /// </summary>
        public FormattedString FitnessValueText =>
            new FormattedString
            {
                Spans =
                {
                    new Span { FontSize = 56, FontAttributes = FontAttributes.Bold, Text = "75", TextColor = Color.White },
                    new Span { FontSize = 28, FontAttributes = FontAttributes.None, Text = "%", TextColor = Color.White },
                },
            };

        public OfficeFitnessDetailsSlide3()
        {
            // This must run before the gauge is set up, because it assigns the Gauge element
            // declared in XAML.
            this.InitializeComponent();
            var gaugePointers = new ObservableCollection<Scale>();
            var pointers = new ObservableCollection<Pointer>();
            // A SweepAngle of 360 makes the rim a closed circle. Labels and ticks are hidden, so
            // only the rim and pointers are drawn.
            var scale1 = new Scale
            {
                StartAngle = 270,
                SweepAngle = 360,
                ShowRim = true,
                ShowLabels = false,
                ShowTicks = false,
                RadiusFactor = 0.75,
                RimThickness = 10,
                RimColor = Color.White.MultiplyAlpha(0.5),
            };

            var pointer1 = new RangePointer
            {
                Color = Color.FromHex("#049CAF"),
                Thickness = 10,
                RangeStart = 0,
                Value = 50,
                Offset = 0.75,
                EnableAnimation = false,
            };

            // This arc starts at 50, where pointer1 ends, so the two arcs join end to end and
            // together cover 0 to 75.
            var pointer2 = new RangePointer
            {
                Color = Color.FromHex("#F9B214"),
                Thickness = 10,
                RangeStart = 50,
                Value = 75,
                Offset = 0.75,
                EnableAnimation = false,
            };

            pointers.Add(pointer1);
            pointers.Add(pointer2);
            scale1.Pointers = pointers;
            gaugePointers.Add(scale1);
            // Replaces the gauge's scales with a collection holding only scale1.
            this.Gauge.Scales = gaugePointers;
        }
    }
}
