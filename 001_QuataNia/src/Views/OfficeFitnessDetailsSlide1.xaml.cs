/*
 * Shows a fitness percentage on a full-circle Syncfusion gauge, with a title and text chosen by
 * score band and a counting-up number animation. Each Fitness change is clamped at 100 and pushed
 * into a subject. The first burst of changes, throttled by 50 ms, runs on the main thread: it
 * picks the band, marks the control initialized, starts the animation and then disposes that
 * subscription. Later changes write InternalFitnessProgress directly unless the animation is
 * running. An OnAppearing message for index 1 can also start the animation, but it runs only once
 * because it turns IsAnimationEnabled off.
 */
using QuataNia.Enums;
using QuataNia.Resx;
using ReactiveUI.Fody.Helpers;
using Syncfusion.SfGauge.XForms;
using System;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace QuataNia.Views
{
    public partial class OfficeFitnessDetailsSlide1 : ContentView
    {
        /// <summary>
        /// Name under which the count-up animation is committed, so FitnessPropertyChanged can ask
        /// whether it is still running.
        /// </summary>
        private const string AnimationName = "AppearingAnimation";
        private const string AppearingEventName = "OnAppearing";
        /// <summary>
        /// Receives each clamped Fitness value, but only its first throttled emission is acted on,
        /// because the handler disposes its own subscription.
        /// </summary>
        Subject<float> FitnessInitialized = new Subject<float>();
        IDisposable FitnessObservableSubscription;
        /// <summary>
        /// Stays false until that first emission is handled, and until then property changes leave
        /// InternalFitnessProgress alone.
        /// </summary>
        private bool IsInitialized = false;

        Syncfusion.SfGauge.XForms.Scale GaugeScale;
        /// <summary>
        /// The stored value is not clamped; only the copy passed on by FitnessPropertyChanged is
        /// capped at 100.
        /// </summary>
        public static readonly BindableProperty FitnessProperty =
            BindableProperty.Create("Fitness", typeof(float), typeof(OfficeFitnessDetailsSlide1), 0.0f, BindingMode.OneWay, propertyChanged: FitnessPropertyChanged);

        public float Fitness
        {
            get { return (float)GetValue(FitnessProperty); }
            set { SetValue(FitnessProperty, value); }
        }

        /// <summary>
        /// Any change re-runs InitData, so the texts switch between the not-connected message and
        /// the score band.
        /// </summary>
        public static readonly BindableProperty IsClipConnectedProperty =
            BindableProperty.Create("IsClipConnected", typeof(bool), typeof(OfficeFitnessDetailsSlide1), false, BindingMode.OneWay, propertyChanged: (bindable, oldValue, newValue) => ((OfficeFitnessDetailsSlide1)bindable).InitData());

        public bool IsClipConnected
        {
            get { return (bool)GetValue(IsClipConnectedProperty); }
            set { SetValue(IsClipConnectedProperty, value); }
        }

        /// <summary>
        /// AnimateProgress clears this before animating, so later calls return early, and the
        /// marker pointer's animation flag is bound to it.
        /// </summary>
        [Reactive]
        public bool IsAnimationEnabled { get; set; } = true;

        [Reactive]
        float InternalFitnessProgress { get; set; }

        [Reactive]
        public OfficeFitnessScore Score { get; set; }

        public static readonly BindableProperty ScoreTitleProperty =
            BindableProperty.Create("ScoreTitle", typeof(string), typeof(OfficeFitnessDetailsSlide1));

        public string ScoreTitle
        {
            get { return (string)GetValue(ScoreTitleProperty); }
            set { SetValue(ScoreTitleProperty, value); }
        }

        public static readonly BindableProperty ScoreTextProperty =
            BindableProperty.Create("ScoreText", typeof(string), typeof(OfficeFitnessDetailsSlide1));

        public string ScoreText
        {
            get { return (string)GetValue(ScoreTextProperty); }
            set { SetValue(ScoreTextProperty, value); }
        }

        public static readonly BindableProperty FitnessValueTextProperty =
            BindableProperty.Create("FitnessValueText", typeof(string), typeof(OfficeFitnessDetailsSlide1));

        public string FitnessValueText
        {
            get { return (string)GetValue(FitnessValueTextProperty); }
            set { SetValue(FitnessValueTextProperty, value); }
        }

        /// <summary>
        /// When the clip is not connected, only the two texts change and Score keeps its previous
        /// value. For example, Fitness 65 takes the 50 to 79 branch and gives confident, 85 gives
        /// empowered, and 30 gives tired.
        /// </summary>
        void InitData()
        {
            if (!IsClipConnected)
            {
                ScoreTitle = AppResources.OfficeFitnessSlide1NotConnectedTitle;
                ScoreText = AppResources.OfficeFitnessSlide1NotConnectedText;
                return;
            }

            if (Fitness <= 49)
            {
                Score = OfficeFitnessScore.tired;
                ScoreTitle = AppResources.OfficeFitnessRange1Title;
                ScoreText = AppResources.OfficeFitnessSlide1Range1Text;
            }
            else if (Fitness >= 50 && Fitness <= 79)
            {
                Score = OfficeFitnessScore.confident;
                ScoreTitle = AppResources.OfficeFitnessRange2Title;
                ScoreText = AppResources.OfficeFitnessSlide1Range2Text;
            }
            else if (Fitness >= 80)
            {
                Score = OfficeFitnessScore.empowered;
                ScoreTitle = AppResources.OfficeFitnessRange3Title;
                ScoreText = AppResources.OfficeFitnessSlide1Range3Text;
            }

        }
        /// <summary>
        /// The throttled subscription exists before the XAML loads. The gauge is then built in code
        /// and assigned to the Gauge element, and InitData runs last to fill the texts for the
        /// default values.
        /// </summary>
        public OfficeFitnessDetailsSlide1()
        {
            FitnessValueText = "0";
            // Throttle emits only after Fitness has been quiet for 50 ms, so a burst of binding
            // updates yields one emission, and the UI work is marshalled to the main thread.
            FitnessObservableSubscription = FitnessInitialized.Throttle(TimeSpan.FromMilliseconds(50)).Subscribe((b) => Device.BeginInvokeOnMainThread(async () =>
            {
                InitData();
                IsInitialized = true;
                await AnimateProgress();
                // After the first handled value the subscription ends, so later Fitness changes
                // cannot restart the animation through this path.
                FitnessObservableSubscription.Dispose();
            }));
            InitializeComponent();

            // The parent view sends OnAppearing with a slide index and this slide reacts only to
            // index 1; AnimateProgress returns at once if it has already run.
            MessagingCenter.Instance.Subscribe<OfficeFitnessDetails, int>(this, AppearingEventName, async (sender, index) =>
            {
                if (index == 1)
                {
                    await AnimateProgress();
                }
            });

            var scales = new System.Collections.ObjectModel.ObservableCollection<Scale>();

            var ranges = new System.Collections.ObjectModel.ObservableCollection<Syncfusion.SfGauge.XForms.Range>();

            var pointers = new System.Collections.ObjectModel.ObservableCollection<Pointer>();

            // A start angle of 270 and a 360 degree sweep close the ring, and only the custom
            // labels 0, 50 and 80 are drawn with a percent sign.
            GaugeScale = new Scale
            {
                StartAngle = 270,
                SweepAngle = 360,
                // Enabling the visibility of rimline
                ShowRim = true,
                // Setting radius factor to change the radius of the scale
                RadiusFactor = 0.75,
                RimThickness = 10,
                RimColor = Color.FromHex("#CCEBEF"), // ProgressBarBackgroundColor
                LabelColor = Color.FromHex("#707070"),
                LabelOffset = 0.9,
                LabelPostfix = "%",
                LabelFontSize = Device.GetNamedSize (NamedSize.Small, typeof(Label)),
                CustomLabels = new double[] { 0, 50, 80 },
                MinorTicksPerInterval = 0,
                MajorTickSettings = new TickSettings
                {
                    Offset = 0.8,
                    Color = Color.FromHex("#707070")
                },
            };

            GaugeScale.LabelCreated += Scale_LabelCreated;

            var markerPointer = new MarkerPointer
            {
                Color = Color.FromHex("#F9B214"),
                MarkerShape = MarkerShape.InvertedTriangle,
                MarkerWidth = 10,
                MarkerHeight = 10,
                EnableAnimation = true,
                AnimationDuration = 0.8,
                Offset = 0.65
            };

            // The marker follows Fitness directly and animates its own movement only while
            // IsAnimationEnabled is true.
            markerPointer.SetBinding(RangePointer.ValueProperty, new Binding("Fitness", source: this));
            markerPointer.SetBinding(RangePointer.EnableAnimationProperty, new Binding("IsAnimationEnabled", source: this));

            // These fixed pointers draw the bands 0 to 50, 50 to 80 and 80 to 100, matching
            // InitData's thresholds, and they never move, so they need no animation.
            var firstRangePointer = new RangePointer
            {
                Color = Color.FromHex("#CCEBEF"),
                Thickness = 10,
                RangeStart = 0,
                Value = 50,
                Offset = 0.75,
                EnableAnimation = false
            };

            var secondRangePointer = new RangePointer
            {
                Color = Color.FromHex("#57BDC9"),
                Thickness = 10,
                RangeStart = 50,
                Value = 80,
                Offset = 0.75,
                EnableAnimation = false
            };

            var thirdRangePointer = new RangePointer
            {
                Color = Color.FromHex("#049CAF"),
                Thickness = 10,
                RangeStart = 80,
                Value = 100,
                Offset = 0.75,
                EnableAnimation = false
            };

            pointers.Add(markerPointer);
            pointers.Add(firstRangePointer);
            pointers.Add(secondRangePointer);
            pointers.Add(thirdRangePointer);

            GaugeScale.Pointers = pointers;

            scales.Add(GaugeScale);

            Gauge.Scales = scales;

            InitData();
        }

        /// <summary>
        /// Pads the 80% label with trailing spaces, which shifts its drawn text; other labels pass
        /// through unchanged.
        /// </summary>
        void Scale_LabelCreated(object sender, LabelCreatedEventArgs args)
        {
            if (args.LabelContent == "80%")
                args.LabelContent = "80%    ";
        }

        /// <summary>
        /// Any exception from disposing the subscription or detaching the label handler is
        /// swallowed.
        /// </summary>
        ~OfficeFitnessDetailsSlide1()
        {
            MessagingCenter.Instance.Unsubscribe<OfficeFitnessDetails>(this, AppearingEventName);

            try
            {
                FitnessObservableSubscription.Dispose();
                GaugeScale.LabelCreated -= Scale_LabelCreated;
            }
            catch (Exception)
            { }
        }

        static void FitnessPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var slide = bindable as OfficeFitnessDetailsSlide1;

            if (slide == null)
            {
                return;
            }

            var newFitness = (float)newValue;

            // For example, 130 is sent on as 100, while Fitness itself stays 130.
            if (newFitness > 100)
                newFitness = 100.0f;

            slide.FitnessInitialized.OnNext(newFitness);

            // While the count-up animation runs it owns InternalFitnessProgress, so direct writes
            // are skipped.
            if (!slide.AnimationIsRunning(AnimationName) && slide.IsInitialized)
                slide.InternalFitnessProgress = newFitness;
        }

        /// <summary>
        /// Counts InternalFitnessProgress and FitnessValueText up from 0 to Fitness over 3 seconds.
        /// </summary>
        public async Task AnimateProgress()
        {
            if (!IsAnimationEnabled)
                return;

            if (Fitness > 0)
            {
                // Clearing the flag first means a second call, such as the appearing message
                // arriving during the delay below, returns without starting another animation.
                IsAnimationEnabled = false;
                InternalFitnessProgress = 0;
                await Task.Delay(50);

                var animation = new Animation(v =>
                {
                    InternalFitnessProgress = (float)v;
                    // The text is the truncated integer capped at 100; with Fitness 120 the
                    // animation still runs to 120, but the text stops at 100 once v passes 100.
                    FitnessValueText = ((int)v>100) ? "100": ((int)(v)).ToString();
                }, 0, Fitness);

                // The animation ticks every 16 ms for 3000 ms with cubic easing, and on finish the
                // progress is set to Fitness so it ends exactly on the value.
                animation.Commit(this, AnimationName, 16, 3000 ,Easing.CubicInOut, async (d, b) =>
                {
                    InternalFitnessProgress = Fitness;
                });
            }
            else
            {
                // With zero or negative Fitness nothing animates, but the flag is still cleared so
                // no later call animates either.
                IsAnimationEnabled = false;
                FitnessValueText = "0";
            }
        }
    }
}
