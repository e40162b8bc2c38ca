using System;
using System.Reactive;
using QuataNia.ViewModels;
using QuataNia.ViewModels.Comp;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuataNia.Views
{

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WebViewPage : BasePage<WebViewPageViewModel>
    {
        public WebViewPage()
        {
            InitializeComponent();
        }

        void BackButtonTap(object sender, System.EventArgs e)
        {
            if (ViewModel != null)
            {
                if (webView.CanGoBack)
                {
                    webView.GoBack();
                    return;
                }

                // Reached only when the web view has no history left; subscribing is what makes
                // the command run.
                ViewModel.GoBackCommand.Execute(Unit.Default).Subscribe();
            }
        }

    }
}
