/*
 * Code-behind for a popup page; its constructor loads the XAML-defined layout.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace QuataNia.Views
{
    public partial class FirmwareUpdatePopup : PopupPage
    {
        public FirmwareUpdatePopup()
        {
            InitializeComponent();
        }
    }
}
