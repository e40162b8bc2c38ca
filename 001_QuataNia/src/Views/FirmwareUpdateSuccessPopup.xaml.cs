/*
 * Code-behind for another popup page, built entirely from its XAML through InitializeComponent.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace QuataNia.Views
{
    public partial class FirmwareUpdateSuccessPopup : PopupPage
    {
        public FirmwareUpdateSuccessPopup()
        {
            InitializeComponent();
        }
    }
}
