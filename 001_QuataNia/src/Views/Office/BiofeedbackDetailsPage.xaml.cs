/*
 * Loads the compiled XAML of the biofeedback details page as the view of
 * BiofeedbackDetailsViewModel, adding no logic.
 */
using QuataNia.ViewModels;
using Xamarin.Forms.Xaml;

namespace QuataNia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BiofeedbackDetailsPage : BasePage<BiofeedbackDetailsViewModel>
    {
        public BiofeedbackDetailsPage()
        {
            InitializeComponent();
        }
    }
}
