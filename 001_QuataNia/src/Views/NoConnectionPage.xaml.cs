using System;
using QuataNia.Resx;
using QuataNia.Services.Interfaces;

namespace QuataNia.Views
{
    /// <summary>
    /// The popup that says the phone is offline. With cellular data disabled for the app it says
    /// that no internet connection is available. Try again closes it once the phone is back online.
    /// </summary>
    public partial class NoConnectionPage : Rg.Plugins.Popup.Pages.PopupPage
    {
        private readonly IConnectionMonitor connectionMonitor;

        public NoConnectionPage(IConnectionMonitor connectionMonitor, bool isCellularDisabled)
        {
            InitializeComponent();
            this.connectionMonitor = connectionMonitor;
            TitleLabel.Text = isCellularDisabled ? AppResources.NoInternetConnectionMessage : AppResources.NoDataConnectionText1;
            TextLabel.Text = AppResources.NoDataConnectionText2;
            TryAgainButton.Text = AppResources.TryAgain;
        }

        private async void OnTryAgainClicked(object sender, EventArgs e)
        {
            if (connectionMonitor.Connectivity.IsConnected)
                await connectionMonitor.ClosePopup();
        }
    }
}
