/*
 * Loads the compiled XAML of NorbetiaDetailsPage as the view of NorbetiaDetailsViewModel, adding
 * no logic of its own.
 */
using QuataNia.ViewModels;
using Xamarin.Forms.Xaml;

namespace QuataNia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NorbetiaDetailsPage : BasePage<NorbetiaDetailsViewModel>
    {
        public NorbetiaDetailsPage()
        {
            InitializeComponent();
        }
    }
}
