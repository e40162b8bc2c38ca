using System;
using QuataNia.ViewModels;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Xaml;

namespace QuataNia.Views
{
    /// <summary>
    /// The calibration popup; its view model (CalibrationPopupViewModel) is set by
    /// PopUpNavigationService. Start runs the calibration, which reports to the opener when done.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CalibrationPopup : PopupPage
    {
        public CalibrationPopup()
        {
            InitializeComponent();
        }

        private void OnStartClicked(object sender, EventArgs e)
        {
            (BindingContext as CalibrationPopupViewModel)?.StartCalibration();
        }
    }
}
