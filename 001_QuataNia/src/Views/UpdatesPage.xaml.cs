/*
 * Runs the updates screen without a navigation bar, fading in the finished icon when the view
 * model's screen state reaches FinishedScreen. While the page is visible, it passes
 * FirmwareUpdater "ShowPopup" messages to the view model.
 */
using QuataNia.Extensions;
using QuataNia.Services;
using QuataNia.ViewModels;
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Xamarin.Forms;

namespace QuataNia.Views
{
    public partial class UpdatesPage : BasePage<UpdatesPageViewModel>
    {
        /// <summary>
        /// Holds the screen-state subscriptions added in OnBindingContextChanged.
        /// </summary>
        CompositeDisposable disposables;

        public UpdatesPage()
        {
            disposables = new CompositeDisposable();
            NavigationPage.SetHasNavigationBar(this, false);

            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            if (BindingContext is UpdatesPageViewModel vm)
            {
                vm.WhenScreenStateChanged
                  .Where(s => s == UpdatesPageViewModel.State.FinishedScreen)
                  .Subscribe(async (state) =>
                  {
                      // Resetting opacity first makes the icon fade in from invisible each time.
                      FinishedIcon.Opacity = 0;
                      await FinishedIcon.FadeTo(1, 600);
                  })
                  .DisposeWith(disposables);
            }
        }

        void OnNoUpdatesChanged(bool noUpdates)
        {
            // White when there are no updates, otherwise the teal hex colour.
            Color color = noUpdates ? Color.White : Color.FromHex("#049CAF");
            SetNavBarColor(color, noUpdates);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Popup requests that FirmwareUpdater sends under "ShowPopup" are passed on to the
            // view model, with this page as the subscriber key; again each time the page is back on top.
            MessagingCenter.Subscribe<FirmwareUpdater, UpdateClipPopupType>(this, "ShowPopup", Handle_ShowPopup);
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Pairs with the subscribe in OnAppearing so a hidden page forwards no popups.
            MessagingCenter.Unsubscribe<FirmwareUpdater, UpdateClipPopupType>(this, "ShowPopup");
        }

        void Handle_ShowPopup(object sender,UpdateClipPopupType arg)
        {
       // If no view model is set, the popup request is dropped.
       ViewModel?.ShowPopup(arg);
        }
    }
}
