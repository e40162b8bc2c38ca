using QuataNia.ViewModels;
using Xamarin.Forms.Xaml;

namespace QuataNia.Views
{
    /// <summary>
    /// The demo Setup page of the guided tour, with its overlay texts.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MockedProfilePage : BasePage<MockedProfilePageViewModel>
    {
        public MockedProfilePage()
        {
            InitializeComponent();
        }
    }
}
