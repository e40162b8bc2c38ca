/*
 * Exposes the application's version information and two commands to the About page. The version
 * strings are read once from the injected application-info service in the constructor. The privacy
 * command opens the policy address through the device, and the back command awaits navigation
 * back.
 */
using System;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using QuataNia.Common.Enums;
using QuataNia.Services.Interfaces;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Sextant;
using Xamarin.Forms;

namespace QuataNia.ViewModels
{
    public class AboutPageViewModel : BaseViewModel
    {
        private readonly IApplicationInfo _appInfo;

        [Reactive] public ReactiveCommand<Unit, Unit> OpenPrivacyCommand { get; set; }
        [Reactive] public ReactiveCommand<Unit, Unit> GoBackCommand { get; set; }
        [Reactive] public string VersionCode { get; set; }
        [Reactive] public string Version { get; set; }
        [Reactive] public string VersionNumber { get; set; }
        [Reactive] public string BuildDate { get; set; }

        public AboutPageViewModel(IApplicationInfo appInfo) {
            _appInfo = appInfo;
            OpenPrivacyCommand = ReactiveCommand.Create(() => {
                Device.OpenUri(new Uri(Urls.PrivacyPolicy));
            });
            GoBackCommand = ReactiveCommand.CreateFromTask(async () => {
                await NavigationService.GoBack().GetAwaiter();
            });
            VersionNumber = _appInfo.GetAppVersion();
            VersionCode = _appInfo.GetAppBuildNumber().ToString();
            // Combines the two values for display, so version "2.1" with build number 45 gives
            // "2.1 (45)".
            Version = VersionNumber + " (" + VersionCode + ")";
        }
    }
}
