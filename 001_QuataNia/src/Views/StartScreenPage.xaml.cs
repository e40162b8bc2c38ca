using QuataNia.ViewModels;
using Xamarin.Forms.Xaml;

namespace QuataNia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StartScreenPage : BasePage<StartScreenPageViewModel>
    {
        public StartScreenPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The start video plays while the page is shown, from the platform's file name.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            ViewModel.Source = ViewModel.VideoPath;
            ViewModel.IsActive = true;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            ViewModel.IsActive = false;
        }
    }
}
