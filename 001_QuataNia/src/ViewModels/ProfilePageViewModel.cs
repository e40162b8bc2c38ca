/*
 * Builds the Setup menu as a list of items, each with an id, icon, name and a task run on click.
 * Most items navigate, while others open an address, toggle a stored setting, download the manual
 * or ask before logging out. The push-notification item is kept in a field so that toggling can
 * rewrite its label. Logging out clears the account, cache and analytics, then makes the start
 * screen the root.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Plugin.Settings;
using QuataNia.Common.Enums;
using QuataNia.Model;
using QuataNia.Resx;
using QuataNia.Services.Impl.Firebase;
using QuataNia.Services.Interfaces;
using ReactiveUI.Fody.Helpers;
using Sextant;
using Xamarin.Forms;

namespace QuataNia.ViewModels
{
    /// <summary>
    /// The Setup hub: the menu of the profile, clip, help and legal pages, the push-notification switch,
    /// log out, and the app version.
    /// </summary>
    public class ProfilePageViewModel : BaseViewModel
    {
        private readonly IUserManagement _userManagement;
        private readonly IUserSecurityStore _userSecurityStore;
        private readonly IDataService _dataService;
        private readonly IDeviceManager _deviceManager;
        private readonly IFileService _fileService;

        [Reactive] public string AppVersion { get; set; }

        [Reactive] public List<ProfileMenuItem> MenuList { get; set; }

        /// <summary>
        /// Kept apart from MenuList so that toggling can rewrite this item's label.
        /// </summary>
        private readonly ProfileMenuItem _pushNotificationsItem;

        public ProfilePageViewModel(IUserManagement userManagement, IUserSecurityStore userSecurityStore, IDataService dataService,
            IDeviceManager deviceManager, IFileService fileService, IApplicationInfo appInfo)
        {
            _userManagement = userManagement;
            _userSecurityStore = userSecurityStore;
            _dataService = dataService;
            _deviceManager = deviceManager;
            _fileService = fileService;
            // As the About page shows it: "2.1.0 (57)".
            AppVersion = appInfo.GetAppVersion() + " (" + appInfo.GetAppBuildNumber() + ")";

            // Created without a name; the next line writes its label before the item joins the
            // menu.
            _pushNotificationsItem = Item("PushNotifications", "notifications.svg", null, TogglePushNotifications);
            ShowPushNotificationsState();

            // Tutorials opens the guided tour, as the tutorials reminder does.
            MenuList = new List<ProfileMenuItem>
            {
                Item("ProfileMenuItem", "profile.svg", AppResources.ProfilePageMenuItem, NavigateTo<UserProfilePageViewModel>),
                Item("MembershipMenuItem", "membership.svg", AppResources.UserMembership, NavigateTo<UserMembershipPageViewModel>),
                Item("ClipSettingsMenuItem", "clip.svg", AppResources.ClipSettingsTitle, NavigateTo<ClipSettingsPageViewModel>),
                Item("UpdatesMenuItem", "updates.svg", AppResources.Updates, NavigateTo<UpdatesPageViewModel>),
                Item("LEDLightsMenuItem", "led.svg", AppResources.LEDLightsTitle, NavigateTo<LEDLightsPageViewModel>),
                Item("TutorialsMenuItem", "tutorials.svg", AppResources.Tutorials, NavigateTo<KpiStartPageViewModel>),
                Item("UserManualMenuItem", "manual.svg", AppResources.UserManualMenuItem, OpenUserManual),
                Item("PrivacyMenuItem", "privacy.svg", AppResources.PrivacyPageBannerTitle, NavigateTo<PrivacyPageViewModel>),
                _pushNotificationsItem,
                Item("SupportMenuItem", "support.svg", AppResources.SupportMenuItem, WriteToSupport),
                Item("FaqMenuItem", "faq.svg", "FAQ", () => Open(Urls.Faq)),
                Item("AboutMenuItem", "about.svg", AppResources.AboutMenuItem, NavigateTo<AboutPageViewModel>),
                Item("ImprintMenuItem", "imprint.svg", AppResources.ImprintPageTitle, NavigateTo<ImprintPageViewModel>),
                Item("LogOutMenuItem", "logout.svg", AppResources.LogOutMenuItem, ConfirmLogout),
            };

            // Sent once each time the view model is created.
            CrossFirebaseAnalytics.Current.SendEvent(AnalyticsEventId.Settings.OverallSettingsPage);
        }

        private static ProfileMenuItem Item(string id, string icon, string name, Func<Task> onClicked) =>
            new ProfileMenuItem { ID = id, Icon = icon, Name = name, OnClicked = onClicked };

        /// <summary>
        /// Adapts a navigation to the Func&lt;Task&gt; a menu item expects.
        /// </summary>
        private async Task NavigateTo<TViewModel>() where TViewModel : class => await NavigationService.Navigate<TViewModel>();

        /// <summary>
        /// Hands the address to the platform, which opens it in the matching app, and finishes at
        /// once.
        /// </summary>
        private static Task Open(string uri)
        {
            Device.OpenUri(new Uri(uri));
            return Task.CompletedTask;
        }

        /// <summary>
        /// On while the setting has never been stored.
        /// </summary>
        private bool IsPushNotificationsOn => CrossSettings.Current.GetValueOrDefault(DataKey.IsPushNotificationsOn, true);

        private Task TogglePushNotifications()
        {
            // Stores the flipped value, so a toggle from the default gives OFF.
            CrossSettings.Current.AddOrUpdateValue(DataKey.IsPushNotificationsOn, !IsPushNotificationsOn);
            ShowPushNotificationsState();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Writes a label such as "Push notifications: ON".
        /// </summary>
        private void ShowPushNotificationsState() =>
            _pushNotificationsItem.Name = AppResources.PushNotifications + ": " + (IsPushNotificationsOn ? "ON" : "OFF");

        /// <summary>
        /// A mail to support, its subject naming the app version; the body asks to keep the subject.
        /// </summary>
        private Task WriteToSupport() =>
            Open($"mailto:{Urls.SupportEmail}?subject={Uri.EscapeDataString("App " + AppVersion)}&body={Uri.EscapeDataString(AppResources.SupportEmailBody)}");

        /// <summary>
        /// The manual is kept in the root folder under the file name of its address, where the manual page
        /// opens it; it is downloaded once.
        /// </summary>
        private async Task OpenUserManual()
        {
            // A manual already on the device is opened without downloading it again.
            if (!_fileService.FileExist(Urls.UserManual))
            {
                // The busy flag covers only the download.
                IsBusy = true;
                var downloaded = await _deviceManager.DownloadFileByUrl(Urls.UserManual);
                IsBusy = false;
                // A failed download shows the no-connection alert and stays on this page.
                if (!downloaded)
                {
                    await UserDialogs.AlertAsync(AppResources.NoDataConnection);
                    return;
                }
            }
            await NavigationService.Navigate<UserManualWebViewPageViewModel>();
        }

        /// <summary>
        /// Returns as soon as the sheet is shown; only Yes runs the logout, and No has no action.
        /// </summary>
        private Task ConfirmLogout()
        {
            var config = new ActionSheetConfig { Title = AppResources.LogoutPopupConfirmation };
            config.Add(AppResources.Yes, async () => await Logout());
            config.Add(AppResources.No);
            UserDialogs.ActionSheet(config);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Logs out, forgets the account and every cached table, and starts again at the start screen.
        /// </summary>
        private async Task Logout()
        {
            // The server logout runs first; if it throws, the local account data, cache and
            // analytics are left as they are.
            await _userManagement.Logout();
            _userSecurityStore.DeleteAccountData();
            _dataService.DropCache();
            CrossFirebaseAnalytics.Current.ResetAnalyticsData();
            // The start screen becomes the root, so back does not return to the logged-in pages.
            await NavigationService.Navigate<StartScreenPageViewModel>(setAsRootViewModel: true);
        }
    }
}
