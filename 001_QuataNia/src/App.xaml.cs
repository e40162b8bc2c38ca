using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Subjects;
using Acr.UserDialogs;
using Autofac;
using Plugin.Settings;
using QuataNia.Bluetooth;
using QuataNia.Bluetooth.Interfaces;
using QuataNia.Common;
using QuataNia.Common.Enums;
using QuataNia.Enums;
using QuataNia.Localization;
using QuataNia.Resx;
using QuataNia.Services.Impl;
using QuataNia.Services.Interfaces;
using QuataNia.ViewModels;
using QuataNia.Views.Profile;
using ReactiveUI;
using ReactiveUI.XamForms;
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Services;
using Sextant;
using Splat;
using Splat.Autofac;
using Xamarin.Forms;

namespace QuataNia
{
    public partial class App : Application, IAppState
    {
        private readonly Subject<AppState> appStateChanged = new Subject<AppState>();

        /// <summary>
        /// The platform head registers its services in the builder; the shared ones are added here,
        /// and the built container becomes Splat's locator, which the view models resolve from.
        /// </summary>
        public App(ContainerBuilder builder)
        {
            InitializeComponent();
            RxApp.MainThreadScheduler = new XamarinFormsScheduler();
            RxApp.DefaultExceptionHandler = new SextantDefaultExceptionHandler();

            RegisterTypes(builder);
            builder.Build().UseAutofacDependencyResolver();
            Splat.Locator.Current.GetService<IBackgroundService>().Initialize();
            Splat.Locator.Current.GetService<IClipService>().Initialize();

            ShowFirstPage();
            OfferUpdate();
        }

        /// <summary>
        /// The start screen until someone is logged in (checked locally), then the welcome page
        /// until the onboarding is done, then the tabs on the office tab.
        /// </summary>
        private static void ShowFirstPage()
        {
            var navigationService = Splat.Locator.Current.GetService<INavigationService>();
            var userManagement = Splat.Locator.Current.GetService<IUserManagement>();
            if (!userManagement.IsLogged())
            {
                navigationService.Navigate<StartScreenPageViewModel>(setAsRootViewModel: true);
            }
            else if (!userManagement.IsOnboardingCompleted())
            {
                navigationService.Navigate<WelcomePageViewModel>(setAsRootViewModel: true);
            }
            else
            {
                var param = new NavigationParameters();
                param.CreateTabs(typeof(OfficeCoachCardsPageViewModel), typeof(ExerciseOverviewPageViewModel));
                param.SelectTab(typeof(OfficeCoachCardsPageViewModel));
                RemindOfTutorials(navigationService.Navigate<AppTabbedPageViewModel>(param, setAsRootViewModel: true));
            }
        }

        /// <summary>
        /// When the backend asks for a newer app than this one, the user is asked to go to the store,
        /// where the app's page opens.
        /// </summary>
        private static async void OfferUpdate()
        {
            if (!await Splat.Locator.Current.GetService<IUserManagement>().NeedUpdate()
                || !await Splat.Locator.Current.GetService<IUserDialogs>().ConfirmAsync(AppResources.ConfirmForwardToStore, null, AppResources.Yes, AppResources.No))
                return;
            Device.OpenUri(new Uri(Device.RuntimePlatform == Device.iOS ? Urls.AppleStoreUrl
                : Urls.AndroidMarketPlaceUrl + Splat.Locator.Current.GetService<IApplicationInfo>().GetAppName()));
        }

        /// <summary>
        /// A start on the tabs reminds of the tutorials (the guided tour) until the tour is completed,
        /// unless the user asked not to be reminded again.
        /// </summary>
        private static async void RemindOfTutorials(IObservable<Unit> tabsShown)
        {
            if (CrossSettings.Current.GetValueOrDefault(DataKey.DontShowTutorialReminderAgain, false))
                return;
            var tour = (await Splat.Locator.Current.GetService<INetworkService>().GetOnboardingCategory(OndoardingCategoryType.AppTour))?.FirstOrDefault();
            // Once the tabs are shown and the popups of their start have opened (the busy overlay, which would close the
            // reminder) and closed, and after the content download popup, should the start show one (one popup at a time).
            await tabsShown;
            await System.Threading.Tasks.Task.Yield();
            while (PopupNavigation.Instance.PopupStack.Count > 0)
                await System.Threading.Tasks.Task.Delay(200);
            if (tour != null && tour.Status != OnboardingStatus.Completed)
                await Splat.Locator.Current.GetService<IPopUpNavigationService>().ShowPopUp(typeof(TutorialsReminderPopup));
        }

        public string UserLanguage =>
            (DependencyService.Get<ILocalize>()?.GetCurrentCultureInfo() ?? System.Globalization.CultureInfo.CurrentUICulture)
                .TwoLetterISOLanguageName.ToUpper();

        public IObservable<AppState> WhenAppStateChanged => appStateChanged;

        private static void RegisterTypes(ContainerBuilder builder)
        {
            builder.RegisterType<DatabaseService>().As<IDataService>().SingleInstance();
            builder.RegisterType<ConnectionMonitor>().As<IConnectionMonitor>().SingleInstance();
            builder.RegisterType<PopUpNavigationService>().As<IPopUpNavigationService>().SingleInstance();
            builder.RegisterType<DeviceManager>().As<IDeviceManager>().SingleInstance();
            builder.RegisterType<ExerciseEventScheduler>().As<IExerciseEventScheduler>().SingleInstance();
            builder.RegisterType<NavigationService>().As<INavigationService>().SingleInstance();
            builder.RegisterType<UserSecurityStore>().As<IUserSecurityStore>().SingleInstance();
            builder.RegisterType<NetworkService>().As<INetworkService>().SingleInstance();
            builder.RegisterType<UserManagement>().As<IUserManagement>().SingleInstance();
            builder.RegisterInstance(UserDialogs.Instance).As<IUserDialogs>();
            builder.RegisterInstance(PopupNavigation.Instance).As<IPopupNavigation>();
            builder.RegisterInstance(BluetoothConnector.Instance).As<IConnector>();
            builder.RegisterType<BleDataService>().As<IBleDataService>().SingleInstance();
            builder.RegisterType<ClipService>().As<IClipService>().SingleInstance();
            builder.RegisterType<MediaFilesService>().As<IMediaFilesService>().SingleInstance();
            builder.RegisterType<InfrastructureMessageCommands>().As<IInfrastructureMessageCommands>().SingleInstance();
            builder.RegisterType<InfrastructureMessageService>().As<IInfrastructureMessageService>().SingleInstance();
            builder.RegisterType<Services.FirmwareUpdater>().As<IFirmwareUpdater>().SingleInstance();
            builder.RegisterType<ProgramManager>().As<IProgramManager>().SingleInstance();
            builder.RegisterType<CachedDataManager>().As<ICachedDataManager>().SingleInstance();
            builder.RegisterType<BlePushService>().AsSelf().SingleInstance().AutoActivate();
            builder.RegisterType<BackgroundService>().As<IBackgroundService>().SingleInstance();

            // Each page is the view of its view model (IViewFor<T>); view models are made anew for each page.
            var assembly = typeof(App).Assembly;
            builder.RegisterAssemblyTypes(assembly).AsClosedTypesOf(typeof(IViewFor<>));
            builder.RegisterAssemblyTypes(assembly)
                .Where(type => type.Name.EndsWith("ViewModel") && !type.IsAbstract && !type.ContainsGenericParameters);
        }

        protected override void OnSleep() => appStateChanged.OnNext(AppState.Sleep);

        protected override void OnResume() => appStateChanged.OnNext(AppState.Resume);
    }
}
