/*
 * Drives the login screen through four commands: log in, forgot password, register and go back.
 * Logging in first checks connectivity, then sends the trimmed credentials to the user-management
 * service. The result code picks what happens next: on success the app goes to the tabbed area or
 * the welcome flow, depending on onboarding state. An Unauthorized result raises the wrong-login
 * flag, and failures become alerts and Crashlytics reports. WhenNavigatingTo stores the
 * back-to-start flag that GoBack reads later.
 */
using System;
using System.Reactive;
using System.Threading.Tasks;
using QuataNia.Common;
using QuataNia.Common.Enums;
using QuataNia.Enums;
using QuataNia.Resx;
using QuataNia.Services.Impl.Firebase;
using QuataNia.Services.Interfaces;
using QuataNia.Views;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Rg.Plugins.Popup.Services;
using Sextant;

namespace QuataNia.ViewModels
{
    public class LoginPageViewModel : BaseViewModel
    {
        #region private

        private readonly IUserManagement _userManagement;
        private ILogger _logger;
        /// <summary>
        /// Defaults to false, so GoBack pops the stack unless the page was opened with
        /// DataKey.BackToStartPage set to true.
        /// </summary>
        private bool _isBackToStartPage;

        #endregion

        #region public

        [Reactive]
        public string Username { get; set; }
        [Reactive]
        public string Password { get; set; }
        /// <summary>
        /// Set to true when the service answers Unauthorized; this class sets it to false only in
        /// the constructor.
        /// </summary>
        [Reactive]
        public bool IsWrongLogin { get; set; }

        [Reactive]
        public ReactiveCommand<Unit, Unit> LoginCommand { get; set; }
        [Reactive]
        public ReactiveCommand<Unit, Unit> ForgotPasswordCommand { get; set; }
        [Reactive]
        public ReactiveCommand<Unit, Unit> RegisterNewUserCommand { get; set; }
        [Reactive]
        public ReactiveCommand<Unit, Unit> GoBackCommand { get; set; }

        #endregion

        #region ctor

        public LoginPageViewModel(IUserManagement userManagement, ILogger logger)
        {
            _userManagement = userManagement;
            _logger = logger;

            LoginCommand = ReactiveCommand.CreateFromTask(Handle_LoginButton);

            ForgotPasswordCommand = ReactiveCommand.CreateFromTask(ForgotPassword);
            RegisterNewUserCommand = ReactiveCommand.CreateFromTask(RegisterNewUser);
            GoBackCommand = ReactiveCommand.CreateFromTask(GoBack);

            IsWrongLogin = false;
        }

        #endregion

        #region methods

        /// <summary>
        /// Only WiFi or Cellular lets the login run. A CellularDisabled connection opens
        /// NoConnectionPage with its flag set to true, and any other type opens the generic
        /// no-connection popup.
        /// </summary>
        private async Task Handle_LoginButton()
        {
            if (ConnectionMonitor.Connectivity.IsConnected == false)
            {
                await ConnectionMonitor.OpenPopupWitoutCheck();
                return;
            }

            var connectionType = ConnectionMonitor.GetInternetConnectionType();
            if (connectionType == InternetConnectionType.WiFi || connectionType == InternetConnectionType.Cellular)
            {
                IsBusy = true;

                var loginResult = await Login();

                IsBusy = false;

                // Unknown comes back both from the service and when an exception left the initial
                // value in place. So a ReachableException from the service shows its own message
                // first and then this alert. Unauthorized is shown through IsWrongLogin, and OK
                // has already navigated.
                if (loginResult == LoginCode.Unknown)
                {
                    UserDialogs.Alert(AppResources.UnknownError);
                }
            }
            else if (connectionType == InternetConnectionType.CellularDisabled)
            {
                await PopupNavigation.Instance.PushAsync(new NoConnectionPage(ConnectionMonitor, true));
            }
            else
            {
                await ConnectionMonitor.OpenPopupWitoutCheck();
            }
        }

        /// <summary>
        /// Returns the service's code even if a later navigation step throws. It returns Unknown
        /// only when the service call itself failed or reported Unknown.
        /// </summary>
        private async Task<LoginCode> Login()
        {
            var result = LoginCode.Unknown;

            try
            {
                // The null-conditional Trim passes null on for fields the user never filled in.
                result = await _userManagement.Login(Username?.Trim(), Password?.Trim());

                switch (result)
                {
                    case LoginCode.OK:
                    {
                        // Onboarded users get a new root tabbed page with two tabs, with the coach
                        // cards tab selected. Everyone else gets the welcome page as the new root.
                        if (_userManagement.IsOnboardingCompleted())
                        {
                            var param = new NavigationParameters();

                            param.CreateTabs(typeof(OfficeCoachCardsPageViewModel), typeof(ExerciseOverviewPageViewModel));
                            param.SelectTab(typeof(OfficeCoachCardsPageViewModel));

                            // Failures of the tabbed navigation are swallowed here. They never
                            // reach the logging catches below, and the result stays OK.
                            try
                            {
                                await NavigationService.Navigate<AppTabbedPageViewModel>(param, setAsRootViewModel: true, modal: false);
                            }
                            catch (Exception) { }
                        }
                        else
                        {
                            await NavigationService.Navigate<WelcomePageViewModel>(setAsRootViewModel: true);
                        }
                        break;
                    }
                    case LoginCode.Unauthorized:
                    {
                        IsWrongLogin = true;
                        break;
                    }
                    default:
                        break;
                }
            }
            catch (ReachableException ex)
            {
                // Only this exception type is shown to the user. IsBusy is reset here as well as
                // in the caller.
                _logger.Error("Message: {0}", ex.Message);

                IsBusy = false;
                UserDialogs.Alert(ex.Message);
                CrossFirebaseCrashlytics.Current.LogException(new Exception("LoginPage exception:", ex));
            }
            catch (Exception ex)
            {
                // Other exceptions are only logged. The caller then shows the generic UnknownError
                // alert because the result is still Unknown.
                _logger.Error("Message: {0}", ex.Message);
                CrossFirebaseCrashlytics.Current.LogException(new Exception("LoginPage exception:", ex));
            }

            return result;
        }

        private async Task RegisterNewUser()
        {
            if (ConnectionMonitor.Connectivity.IsConnected == false)
            {
                await ConnectionMonitor.OpenPopupWitoutCheck();
                return;
            }

            // The cast requires the running Application to implement IAppState. For a language of
            // "EN" the path becomes "en/register/?opened_from_app".
            var language = ((IAppState)Xamarin.Forms.Application.Current).UserLanguage.ToLower();
            var uri = $"{language}/register/?opened_from_app";

            var param = new NavigationParameters
                {
                    { DataKey.Url, uri }
                };

            await NavigationService.Navigate<WebViewPageViewModel>(param, setAsRootViewModel: false, modal: false);
        }

        private async Task ForgotPassword()
        {
            if (ConnectionMonitor.Connectivity.IsConnected == false)
            {
                await ConnectionMonitor.OpenPopupWitoutCheck();
                return;
            }

            // Builds the same language-prefixed relative path as registration, for example
            // "en/login/?action=lostpassword&opened_from_app".
            var language = ((IAppState)Xamarin.Forms.Application.Current).UserLanguage.ToLower();
            var uri = $"{language}/login/?action=lostpassword&opened_from_app";

            var param = new NavigationParameters
                {
                    { DataKey.Url, uri }
                };

            await NavigationService.Navigate<WebViewPageViewModel>(param, setAsRootViewModel: false, modal: false);
        }

        private async Task GoBack()
        {
            // When true, the start screen replaces the whole navigation stack as root instead of
            // only popping this page.
            if (_isBackToStartPage)
            {
                await NavigationService.Navigate<StartScreenPageViewModel>(setAsRootViewModel: true);
            }
            else
            {
                await NavigationService.GoBack();
            }
        }

        public override IObservable<Unit> WhenNavigatingTo(INavigationParameters parameters)
        {
            // The flag is only overwritten when the key is present with a non-null value, so a
            // navigation without it keeps the earlier setting. A non-bool value would throw on the
            // cast.
            if (parameters != null && parameters.ContainsKey(DataKey.BackToStartPage) && parameters[DataKey.BackToStartPage] != null)
            {
                _isBackToStartPage = (bool)parameters[DataKey.BackToStartPage];
            }

            return base.WhenNavigatingTo(parameters);
        }

        #endregion
    }
}
