using QuataNia.ViewModels;
using Xamarin.Forms.Xaml;

namespace QuataNia.Views
{
    /// <summary>
    /// First calibration: attach the clip (slide 1), then calibrate it (slide 2).
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FirstCalibrationPage : BasePage<FirstCalibrationPageViewModel>
    {
        public FirstCalibrationPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Marks the slide at SlidePosition current, so the first slide shows on arrival.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            ViewModel?.Handle_PositionSelected();
        }
    }
}
