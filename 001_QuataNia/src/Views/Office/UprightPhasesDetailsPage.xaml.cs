/*
 * Loads the compiled XAML of the upright phases details page as the view of
 * UprightPhasesDetailsViewModel, adding no logic.
 */
using QuataNia.ViewModels;
using Xamarin.Forms.Xaml;

namespace QuataNia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UprightPhasesDetailsPage : BasePage<UprightPhasesDetailsViewModel>
    {
        public UprightPhasesDetailsPage()
        {
            InitializeComponent();
        }
    }
}
