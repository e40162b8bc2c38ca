/*
 * Drives the first-setup screen through three reactive commands, each built in the constructor
 * from an async handler that only navigates. Ordering opens a web view on the order URL, moving on
 * opens clip settings flagged as a first clip connection, and going back rebuilds the main tabbed
 * page. No state is kept between calls, and every handler builds its own navigation parameters.
 */
using System;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using QuataNia.Bluetooth.Handlers;
using QuataNia.Bluetooth.Interfaces;
using QuataNia.Bluetooth.Model;
using QuataNia.Common.Enums;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using System.Reactive.Threading.Tasks;
using Xamarin.Forms;
using Plugin.Badge.Abstractions;
using Plugin.Connectivity;
using Acr.UserDialogs;
using Plugin.Permissions.Abstractions;
using Plugin.Permissions;
using QuataNia.Common.Helpers.Contants;
using QuataNia.Services.UserInteractions.Interfaces;
using QuataNia.Models;
using QuataNia.Models.Realm;
using QuataNia.Common.ExtensionMethods;
using QuataNia.Services.Interactions.Interfaces;
using Realms;
using Microsoft.AppCenter.Crashes;
using Xamarin.Essentials;
using QuataNia.Common.Helpers;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Contracts;
using QuataNia.Views.ClipOnboarding;
using QuataNia.Services.Helpers;
using QuataNia.Common.Messages.ClipOnboarding;
using QuataNia.Views;
using Sextant;

namespace QuataNia.ViewModels
{
    public class FirstSetupPageViewModel : BaseViewModel
    {
        /// <summary>
        /// The Fody Reactive attribute makes the setter raise property-change notifications, so a
        /// view bound to this command sees a replacement command.
        /// </summary>
        [Reactive]
        public ReactiveCommand<Unit, Unit> OrderNowCommand { get; set; }

        [Reactive]
        public ReactiveCommand<Unit, Unit> MoveOnCommand { get; set; }

        [Reactive]
        public ReactiveCommand<Unit, Unit> BackButtonCommand { get; set; }

        public FirstSetupPageViewModel()
        {
            // Commands made with CreateFromTask report they cannot execute while their task is
            // running, so a quick double tap does not start a second navigation.
            OrderNowCommand = ReactiveCommand.CreateFromTask(Handle_OrderNowCommand);
            MoveOnCommand = ReactiveCommand.CreateFromTask(Handle_MoveOnCommand);
            BackButtonCommand = ReactiveCommand.CreateFromTask(Handle_BackButtonCommand);
        }

        private async Task Handle_OrderNowCommand()
        {
            var param = new NavigationParameters()
                       {
                            { DataKey.Url, Urls.OrderClip }
                       };
            await NavigationService.Navigate<SimpleWebViewPageViewModel>(param, null, false, false, false);
        }

        private async Task Handle_MoveOnCommand()
        {
            var param = new NavigationParameters()
            {
                { DataKey.IsFirstConnectClip, true }
            };
            await NavigationService.Navigate<ClipSettingsPageViewModel>(param);
        }

        private async Task Handle_BackButtonCommand()
        {
            var param = new NavigationParameters();
            // The back target is the tabbed root with the office coach cards and exercise overview
            // tabs, and the office coach cards tab is then selected.
            param.CreateTabs(
                typeof(OfficeCoachCardsPageViewModel), 
                typeof(ExerciseOverviewPageViewModel));

            param.SelectTab(typeof(OfficeCoachCardsPageViewModel));

            // clearNavigation is set, so the tabbed page replaces the existing stack instead of
            // being pushed on top of the setup screen.
            await NavigationService.Navigate<AppTabbedPageViewModel>(param, clearNavigation: true);
        }
    }
}
