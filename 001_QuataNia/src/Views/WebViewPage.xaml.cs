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
            // Where the platform raises Navigating, each link goes to OnSuccessCommand as the Android
            // renderer's web client sends it; true means the app took it and the view stays.
            webView.Navigating += (sender, e) => e.Cancel = webView.OnSuccessCommand?.Invoke(e.Url) == true;
        }

        void BackButtonTap(object sender, System.EventArgs e)
        {
            if (ViewModel != null)
            {
                // Steps back through the page's own browsing history first; only with no history
                // left does the tap leave the page.
                if (webView.CanGoBack)
                {
                    webView.GoBack();
                    return;
                }

                // Execute does nothing until subscribed.
                ViewModel.GoBackCommand.Execute(Unit.Default).Subscribe();
            }
        }

    }
}
