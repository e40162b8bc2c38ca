/*
 * Builds a popup page whose XAML-defined content binds to a new view model created for each
 * instance.
 */
using QuataNia.ViewModels;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuataNia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OADClipNotConnectedPopup : PopupPage
    {

        public OADClipNotConnectedPopup()
        {
            // Set before InitializeComponent, so the XAML-created elements pick up this context as
            // they are added.
            BindingContext = new OADClipNotConnectedPopupViewModel();
            InitializeComponent();
        }
    }
}
