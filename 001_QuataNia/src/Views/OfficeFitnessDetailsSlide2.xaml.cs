/*
 * Shows a fitness percentage as a full-circle gauge with three colored bands and a marker, plus a
 * caption made of a large bold number and a percent sign. Setting the bindable Fitness runs
 * FitnessPropertyChanged, which caps the value at 100, stores it, and raises change notifications
 * for FitnessValue and FitnessValueText. The marker is bound to FitnessValue on this control, so
 * it moves when those notifications fire. The constructor calls InitializeComponent first because
 * it then fills the XAML-named Gauge with the scale it builds.
 */
using System.Collections.ObjectModel;
using Syncfusion.SfGauge.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuataNia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OfficeFitnessDetailsSlide2 : ContentView
    {
        public static readonly BindableProperty FitnessProperty = BindableProperty.Create(nameof(Fitness), typeof(float), typeof(OfficeFitnessDetailsSlide1), default(float), BindingMode.TwoWay, null, FitnessPropertyChanged);

        private Scale GaugeScale;

        public float Fitness
        {
            get => (float)GetValue(FitnessProperty);
            set => SetValue(FitnessProperty, value);
        }

        /// <summary>
        /// Truncates toward zero, so 67.9 gives 67, and anything over 100 reads as 100. Values
        /// below zero pass through unchanged.
        /// </summary>
        public int FitnessValue => (int)(InternalFitnessProgress > 100 ? 100 : InternalFitnessProgress);

        private float InternalFitnessProgress { get; set; }
        
        /// <summary>
        /// Builds a new two-span text on each read, for example 67 in size 56 bold followed by a
        /// size 28 percent sign. Bound views refresh only when FitnessPropertyChanged raises this
        /// name.
        /// </summary>
        public FormattedString FitnessValueText => new FormattedString
        {
            Spans =
            {
                new Span
                {
                    FontSize = 56,
                    FontAttributes = FontAttributes.Bold,
                    Text = FitnessValue.ToString(),
                    TextColor = Color.White,
                },
                new Span
                {
                    FontSize = 28,
                    FontAttributes = FontAttributes.None,
                    Text = "%",
                    TextColor = Color.White,
                },
            }
        };
        
        public OfficeFitnessDetailsSlide2()
        {
        
            InitializeComponent();
        
            var gaugeItems = new ObservableCollection<Scale>();
            var pointerItems = new ObservableCollection<Pointer>();

            GaugeScale = new Scale
            {
                StartAngle = 270,
                SweepAngle = 360,
                ShowRim = true,
                RadiusFactor = 0.75,
                RimThickness = 10,
                RimColor = Color.FromHex("#CCEBEF"),
                LabelColor = Color.FromHex("#707070"),
                LabelOffset = 0.9,
                LabelPostfix = "%",
                LabelFontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                CustomLabels = new double[] { 0, 50, 80 },
                MinorTicksPerInterval = 0,
                MajorTickSettings = new TickSettings {Offset = 0.8, Color = Color.FromHex("#707070")},
            };
            GaugeScale.LabelCreated += Scale_LabelCreated;

            var needlePointer = new MarkerPointer
            {
                Color = Color.FromHex("#F9B214"),
                MarkerShape = MarkerShape.InvertedTriangle,
                MarkerWidth = 10, 
                MarkerHeight = 10,
                EnableAnimation = false,
                Offset = 0.65
            };
            // Binds to the integer FitnessValue rather than Fitness, so the marker sits on the
            // capped and truncated value.
            needlePointer.SetBinding(MarkerPointer.ValueProperty, new Binding(nameof(FitnessValue), source: this));
            
            // The three bands share thickness and offset and cover 0 to 50, 50 to 80 and 80 to
            // 100. This first band uses the same color as the rim.
            var invalidRange = new RangePointer
            {
                Color = Color.FromHex("#CCEBEF"), 
                Thickness = 10, 
                RangeStart = 0,
                Value = 50,
                Offset = 0.75,
                EnableAnimation = false,
            };

            
            var lowRange = new RangePointer
            {
                Color = Color.FromHex("#57BDC9"), 
                Thickness = 10, 
                RangeStart = 50,
                Value = 80,
                Offset = 0.75,
                EnableAnimation = false,
            };

            
            var highRange = new RangePointer
            {
                Color = Color.FromHex("#049CAF"), 
                Thickness = 10, 
                RangeStart = 80,
                Value = 100,
                Offset = 0.75,
                EnableAnimation = false,
            };
            
            pointerItems.Add(needlePointer);
            pointerItems.Add(invalidRange);
            pointerItems.Add(lowRange);
            pointerItems.Add(highRange);

            // The pointers are attached to the scale before the scale goes into the collection
            // assigned to Gauge.
            GaugeScale.Pointers = pointerItems;
            gaugeItems.Add(GaugeScale);
            Gauge.Scales = gaugeItems;

        }

        private void Scale_LabelCreated(object sender, LabelCreatedEventArgs args)
        {
            // Only the label whose text is exactly 80% is changed: it gets trailing spaces. The 0%
            // and 50% labels keep their text.
            if (args.LabelContent == "80%")
            {
                args.LabelContent = "80%    ";
            }
        }

        /// <summary>
        /// Detaches the label handler from the scale. Any exception thrown while doing so is
        /// swallowed, so finalization never throws.
        /// </summary>
        ~OfficeFitnessDetailsSlide2()
        {
            try
            {
                GaugeScale.LabelCreated -= Scale_LabelCreated;
            }
            catch ( System.Exception ) { }
        }
        
        private static void FitnessPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is OfficeFitnessDetailsSlide2 control)
            {
                // newValue is cast to float to match the property's type. For example, an input of
                // 123.7 becomes 100, so InternalFitnessProgress never exceeds 100.
                var progress = (float)newValue;
                if (progress > 100) progress = 100;
                control.InternalFitnessProgress = progress;
                // Both computed properties read InternalFitnessProgress, so both names are raised
                // only after it has been set. Bindings then pick up the new value.
                control.OnPropertyChanged(nameof(FitnessValue));
                control.OnPropertyChanged(nameof(FitnessValueText));
            }
        }
    }
}
