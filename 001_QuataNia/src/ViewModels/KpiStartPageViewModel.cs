/*
 * Drives the KPI start screen, which shows an intro video sized to the display and, on continue,
 * checks the injected connector. With a device connected it opens the mocked tabbed page set up
 * for the clip onboarding tour. Without one it shows the clip-not-connected popup instead. Going
 * back pops a single page.
 */
using System;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;
using QuataNia.Bluetooth.Interfaces;
using QuataNia.Common.Enums;
using QuataNia.Common.Helpers;
using QuataNia.Models.Realm;
using QuataNia.Services;
using QuataNia.Views;
using QuataNia.Views.ClipOnboarding;
using Plugin.Messaging;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

using QuataNia.Services.Interactions;
using QuataNia.Models;
using Xamarin.Forms;
using QuataNia.Services.UserInteractions.Interfaces;
using Microsoft.AppCenter.Crashes;
using QuataNia.Common.Helpers.Contants;
using QuataNia.Common.ExtensionMethods;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Sextant;
using Xamarin.Essentials;

namespace QuataNia.ViewModels
{
    public class KpiStartPageViewModel : BaseViewModel
    {
        [Reactive]
        public ReactiveCommand<Unit, Unit> ContinueCommand { get; set; }
        [Reactive]
        public ReactiveCommand<Unit, Unit> GoBackCommand { get; set; }

        /// <summary>
        /// Android gets this bare name and other platforms get it with an .mp4 extension, as chosen
        /// in VideoUrl.
        /// </summary>
        private const string _videoName = "kpi_firstpage_video";

        private readonly IConnector _connectorProxy;

        public double HeightVideo
        {
            get => GetVideoContentHeight();
        }

        public string VideoUrl
        {
            get
            {
                if (Device.RuntimePlatform == Device.Android)
                {
                    return _videoName;
                }

                return $"{_videoName}.mp4";
            }
        }

        public KpiStartPageViewModel(IConnector connector)
        {
            ContinueCommand = ReactiveCommand.CreateFromTask(Handle_ContinueCommand);
            GoBackCommand = ReactiveCommand.CreateFromTask(async () =>
            {
                await NavigationService.GoBack();
            });

            _connectorProxy = connector;

        }

        private async Task Handle_ContinueCommand()
        {
            // Only the connection state at the moment of the tap is checked; nothing here waits
            // for or observes a later connection.
            if (_connectorProxy.IsDeviceConnected)
            {

                var param = new NavigationParameters();
                param.CreateTabs(
                    typeof(MockedOfficeCoachCardsPageViewModel),
                    typeof(ExerciseOverviewPageViewModel));

                param.SelectTab(typeof(MockedProfilePageViewModel));

                param.Add(DataKey.ClickableTab, "office");
                param.Add(DataKey.ClipOnboardingCategory, "connect_clip");
                param.Add("OverlayOfficeCoachMenuItem", DataKey.OverlayOfficeCoachMenuItem);

                await NavigationService.Navigate<MockedAppTabbedPageViewModel>(param);
            }
            else
            {
                await PopUpNavigationService.ShowPopUp(typeof(OADClipNotConnectedPopup), typeof(OADClipNotConnectedPopupViewModel)); 
            }
        }

        private double GetVideoContentHeight()
        {
            // Width in device-independent units minus a 20-unit margin; for example 1080 pixels at
            // density 2.625 give about 411.4 - 20 = 391.4.
            var displayedWidth = DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density - 20;

            // Truncating to int means any width from 800 up to just under 801 counts as exactly
            // 800 and gets the base height of 450.
            if ((int)displayedWidth == 800)
            {
                return 450;
            }
            else if (displayedWidth < 800)
            {
                // Narrower widths scale linearly, so 391.4 gives 450 * 391.4 / 800, about 220.2.
                return (450 * (displayedWidth / 800));
            }
            else
            {
                // Wider widths add 450 times the share of width beyond 800, so the height
                // approaches 900 without reaching it; 1000 gives 450 + 450 * 0.2 = 540.
                return 450 + (450 * (1 - 800 / displayedWidth));
            }
        }
    }
}
