/*
 * Popup page that loads its XAML layout, then binds it to a tutorials reminder view model.
 */
using QuataNia.ViewModels;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;

namespace QuataNia.Views.Profile
{
    public partial class TutorialsReminderPopup : PopupPage
    {
        public TutorialsReminderPopup()
        {

            InitializeComponent();
            // Each popup instance gets its own new view model.
            BindingContext = new TutorialsReminderPopupViewModel();
        }
    }
}
