using QuataNia.ViewModels;
using Xamarin.Forms.Xaml;

namespace QuataNia.Views
{
    /// <summary>
    /// "Do you have your Clip?": order it, connect it, or continue without.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FirstSetupPage : BasePage<FirstSetupPageViewModel>
    {
        public FirstSetupPage()
        {
            InitializeComponent();
        }
    }
}
