/*
 * A popup that builds its own view model from the given services and required-data flags. It loads
 * the download-size text when it appears, and reports the download result to a callback when it
 * closes.
 */
using System;
using QuataNia.Services.Interfaces;
using QuataNia.ViewModels._Common;
using Plugin.Connectivity.Abstractions;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Xaml;

namespace QuataNia.Views._Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DownloadUserDataPopup : PopupPage
    {
        /// <summary>
        /// Optional caller-supplied callback that receives the view model's IsDownloadSucceed
        /// value; it is skipped when unset.
        /// </summary>
        public Action<bool> DownloadProcessCompleted;
        public DownloadUserDataPopup(ICachedDataManager cachedDataManager,
                                     IProgramManager programManager,
                                     IDeviceManager deviceManager,
                                     IConnectivity connectivity,
                                     bool isProgramDataRequired = true,
                                     bool isDeviceDataRequired = true)
        {
            var viewModel = new DownloadUserDataPopupViewModel(cachedDataManager, programManager, deviceManager, connectivity)
            {
                IsProgramDataRequired = isProgramDataRequired,
                IsDeviceDataRequired = isDeviceDataRequired
            };

            // The binding context is set before InitializeComponent, so the XAML bindings resolve
            // against this view model.
            BindingContext = viewModel;
            InitializeComponent();
        }

        protected async override void OnAppearing()
        {
            base.OnAppearing();

            await (BindingContext as DownloadUserDataPopupViewModel).SetDownloadSizeText();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            // This runs on every disappearance, whether or not a download took place, and passes
            // the current success flag.
            DownloadProcessCompleted?.Invoke((BindingContext as DownloadUserDataPopupViewModel).IsDownloadSucceed);
        }
    }
}
