/*
 * Drives the start screen by exposing a platform-specific name for the start video and two
 * commands that leave the screen. The login command navigates straight to the login page. The
 * register command first checks connectivity and, when online, opens a web view on a
 * language-prefixed registration address passed as a navigation parameter.
 */
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using QuataNia.Common.Enums;
using QuataNia.Services.Interfaces;
using QuataNia.ViewModels.Login;
using QuataNia.Views.Web;
using FFImageLoading.Svg.Forms;
using Newtonsoft.Json.Serialization;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Sextant;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace QuataNia.ViewModels
{
    public class StartScreenPageViewModel : BaseViewModel
    {
        private const string VideoFileName = "start_video";

        [Reactive]
        public ReactiveCommand<Unit, Unit> LoginScreenCommand { get; set; }

        [Reactive]
        public ReactiveCommand<Unit, Unit> RegisterNewUserScreenCommand { get; set; }

        /// <summary>
        /// Android gets the bare name and iOS gets the name with ".mp4" appended; any other
        /// platform gets an empty string.
        /// </summary>
        internal string VideoPath
        {
            get
            {
                switch (Device.RuntimePlatform)
                {
                    case "Android":
                        return VideoFileName;
                    case "iOS":
                        return $"{VideoFileName}.mp4";
                    default:
                        return string.Empty;
                }
            }
        }

        [Reactive]
        public string Source { get; set; }

        [Reactive]
        public bool IsActive { get; set; }

        [Reactive]
        internal bool IsLoaded { get; set; }

        public StartScreenPageViewModel()
        {
            LoginScreenCommand = ReactiveCommand.CreateFromTask(LoginCommand);
            RegisterNewUserScreenCommand = ReactiveCommand.CreateFromTask(RegisterCommand);
        }

        private async Task RegisterCommand()
        {
            // When offline, the popup is shown and the method returns early, so the web view is
            // never opened without a connection.
            if (!ConnectionMonitor.Connectivity.IsConnected)
            {
                await ConnectionMonitor.OpenPopupWitoutCheck();
                return;
            }

            // The user's language is lowercased into the path; for example, a UserLanguage of "EN"
            // gives "en/register?opened_from_app".
            var registerUrl = $"{(Application.Current as IAppState).UserLanguage.ToLower()}/register?opened_from_app";

            var registerUrlParams = new NavigationParameters
            {
                { DataKey.Url, registerUrl}
            };
            // The address travels under DataKey.Url, so the web view page has to read that key to
            // load it.
            await NavigationService.Navigate<WebViewPageViewModel>(registerUrlParams);
        }

        private async Task LoginCommand()
        {
            await NavigationService.Navigate<LoginPageViewModel>();
        }
    }
}
