using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Xaml;

namespace QuataNia.Views
{
    /// <summary>
    /// Explains why the app needs the Bluetooth permission; its button (BlePermissionsPopupViewModel) closes it
    /// and asks for the permission.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BlePermissionsPopup : PopupPage
    {
        public BlePermissionsPopup()
        {
            InitializeComponent();
        }
    }
}
