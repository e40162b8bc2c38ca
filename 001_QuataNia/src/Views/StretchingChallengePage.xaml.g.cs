// Written by hand in the shape of a XamlG file: StretchingChallengePage builds its view in code
// (StretchingChallengePage.xaml.cs), and these are the named elements and the page's properties it binds to.
namespace QuataNia.Views
{
	public partial class StretchingChallengePage : global::QuataNia.Views.BasePage<global::QuataNia.ViewModels.StretchingChallengePageViewModel>, global::QuataNia.Views.IExerciseChallengePage
	{
		private global::QuataNia.Views.StretchingChallengePage stretchingChallenge;
		private global::Xamarin.Forms.Grid NavBar;
		private global::QuataNia.Controls.LinearProgress NavBarCountdownProgressBar;
		private global::Xamarin.Forms.Grid ChallengeView;
		private global::Xamarin.Forms.Grid CalibrationView;
		private global::FFImageLoading.Svg.Forms.SvgCachedImage LeftFinishedIcon;
		private global::FFImageLoading.Svg.Forms.SvgCachedImage LeftNotFinishedIcon;
		private global::QuataNia.Controls.OfficeExerciseIndicator IndicatorProgress;
		private global::FFImageLoading.Svg.Forms.SvgCachedImage RightFinishedIcon;
		private global::FFImageLoading.Svg.Forms.SvgCachedImage RightNotFinishedIcon;
		private global::Xamarin.Forms.Grid FinalView;
		private global::Xamarin.Forms.Label FinalResultLabel;
		private global::Xamarin.Forms.Grid InstructionBox;
		private global::Xamarin.Forms.Grid HintsArea;

		public static readonly global::Xamarin.Forms.BindableProperty IsCalibrationFinishedProperty =
			global::Xamarin.Forms.BindableProperty.Create(nameof(IsCalibrationFinished), typeof(bool), typeof(global::QuataNia.Views.StretchingChallengePage), false);

		public bool IsCalibrationFinished
		{
			get => (bool)GetValue(IsCalibrationFinishedProperty);
			set => SetValue(IsCalibrationFinishedProperty, value);
		}

		public static readonly global::Xamarin.Forms.BindableProperty IndicatorValueProperty =
			global::Xamarin.Forms.BindableProperty.Create(nameof(IndicatorValue), typeof(double), typeof(global::QuataNia.Views.StretchingChallengePage), 0d);

		public double IndicatorValue
		{
			get => (double)GetValue(IndicatorValueProperty);
			set => SetValue(IndicatorValueProperty, value);
		}

		public static readonly global::Xamarin.Forms.BindableProperty CoachIconProperty =
			global::Xamarin.Forms.BindableProperty.Create(nameof(CoachIcon), typeof(global::Xamarin.Forms.ImageSource), typeof(global::QuataNia.Views.StretchingChallengePage), null);

		public global::Xamarin.Forms.ImageSource CoachIcon
		{
			get => (global::Xamarin.Forms.ImageSource)GetValue(CoachIconProperty);
			set => SetValue(CoachIconProperty, value);
		}

		public static readonly global::Xamarin.Forms.BindableProperty CoachMessageProperty =
			global::Xamarin.Forms.BindableProperty.Create(nameof(CoachMessage), typeof(string), typeof(global::QuataNia.Views.StretchingChallengePage), null);

		public string CoachMessage
		{
			get => (string)GetValue(CoachMessageProperty);
			set => SetValue(CoachMessageProperty, value);
		}
	}
}
