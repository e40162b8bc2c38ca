// Written by hand in the shape of a XamlG file: AllKpiCard builds its view in code
// (AllKpiCard.xaml.cs), and these are the named elements and the card's properties it binds to.
namespace QuataNia.Controls
{
	public partial class AllKpiCard : global::Xamarin.Forms.ContentView
	{
		private global::QuataNia.Controls.AllKpiCard allKpiCard;
		private global::FFImageLoading.Svg.Forms.SvgCachedImage upright_icon;
		private global::FFImageLoading.Svg.Forms.SvgCachedImage leanback_icon;
		private global::FFImageLoading.Svg.Forms.SvgCachedImage steps_icon;
		private global::FFImageLoading.Svg.Forms.SvgCachedImage movements_icon;
		private global::Xamarin.Forms.BoxView PostureClickEffect;
		private global::Xamarin.Forms.BoxView MovementsClickEffect;

		public static readonly global::Xamarin.Forms.BindableProperty GoToPostureDetailsCommandProperty =
			global::Xamarin.Forms.BindableProperty.Create(nameof(GoToPostureDetailsCommand), typeof(global::System.Windows.Input.ICommand), typeof(global::QuataNia.Controls.AllKpiCard), null);

		public global::System.Windows.Input.ICommand GoToPostureDetailsCommand
		{
			get => (global::System.Windows.Input.ICommand)GetValue(GoToPostureDetailsCommandProperty);
			set => SetValue(GoToPostureDetailsCommandProperty, value);
		}

		public static readonly global::Xamarin.Forms.BindableProperty GoToMovementsDetailsCommandProperty =
			global::Xamarin.Forms.BindableProperty.Create(nameof(GoToMovementsDetailsCommand), typeof(global::System.Windows.Input.ICommand), typeof(global::QuataNia.Controls.AllKpiCard), null);

		public global::System.Windows.Input.ICommand GoToMovementsDetailsCommand
		{
			get => (global::System.Windows.Input.ICommand)GetValue(GoToMovementsDetailsCommandProperty);
			set => SetValue(GoToMovementsDetailsCommandProperty, value);
		}

		public static readonly global::Xamarin.Forms.BindableProperty IsClipConnectedProperty =
			global::Xamarin.Forms.BindableProperty.Create(nameof(IsClipConnected), typeof(bool), typeof(global::QuataNia.Controls.AllKpiCard), false);

		public bool IsClipConnected
		{
			get => (bool)GetValue(IsClipConnectedProperty);
			set => SetValue(IsClipConnectedProperty, value);
		}

		public static readonly global::Xamarin.Forms.BindableProperty IsCalibrationRequiredProperty =
			global::Xamarin.Forms.BindableProperty.Create(nameof(IsCalibrationRequired), typeof(bool), typeof(global::QuataNia.Controls.AllKpiCard), false);

		public bool IsCalibrationRequired
		{
			get => (bool)GetValue(IsCalibrationRequiredProperty);
			set => SetValue(IsCalibrationRequiredProperty, value);
		}
	}
}
