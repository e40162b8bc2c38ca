/*
 * Base for the app's view models. Each instance takes its dialog, popup, connection and navigation
 * services from the Splat locator when it is built. It shows or closes a busy popup as IsBusy
 * changes, and it follows connectivity through a weakly held event handler that sets IsOffline or
 * opens and closes the connection popup, depending on NeedToShowPopup and NeedToShowBanner.
 * Subclasses call DownloadStartAppDataIfNeed to bring up the download popup once other popups have
 * closed, and ChangeBusyStatusIfFirst to show the busy overlay only during the app's first load.
 * The navigation hooks return a value at once, so subclasses override only the ones they need.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using Acr.UserDialogs;
using QuataNia.Controls;
using QuataNia.Enums;
using QuataNia.Services.Interfaces;
using QuataNia.Views._Common;
using Plugin.Connectivity.Abstractions;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using ReactiveUI.Validation.Abstractions;
using ReactiveUI.Validation.Contexts;
using Rg.Plugins.Popup.Services;
using Sextant;
using Splat;

namespace QuataNia.ViewModels
{
    public class BaseViewModel : ReactiveObject, INavigable, IValidatableViewModel, IActivatableViewModel
    {
        /* Lifecycle View Model Activation Deactivation */
        public ViewModelActivator Activator { get; }

        protected IUserDialogs UserDialogs;
        protected IPopUpNavigationService PopUpNavigationService;
        protected IConnectionMonitor ConnectionMonitor;
        protected INavigationService NavigationService;
        /// <summary>
        /// Static, so every view model shares it: once any instance calls
        /// ChangeBusyStatusIfFirst(false), later calls from all instances leave IsBusy alone.
        /// </summary>
        private static bool isFirstLoading = true;

        private readonly ConnectivityChangedEventHandler connectivityHandler;

        [Reactive]
        public bool IsBusy { get; set; }
        
        [Reactive]
        public string Id { get; set; }
        
        [Reactive]
        public bool NeedToShowPopup { get; set; }
        
        [Reactive]
        public bool NeedToShowBanner { get; set; }
        
        [Reactive]
        public bool IsOffline { get; set; }
        
        public ValidationContext ValidationContext { get; } = new ValidationContext();
        /// <summary>
        /// Static and created once, so all view models share the same completion source.
        /// </summary>
        public static System.Threading.Tasks.TaskCompletionSource<TabTaskResult> TabTsc = new System.Threading.Tasks.TaskCompletionSource<TabTaskResult>();

        
        public BaseViewModel()
        {
            Activator = new ViewModelActivator();
            UserDialogs = Locator.Current.GetService<IUserDialogs>();
            ConnectionMonitor = Locator.Current.GetService<IConnectionMonitor>();
            PopUpNavigationService = Locator.Current.GetService<IPopUpNavigationService>();
            NavigationService = Locator.Current.GetService<INavigationService>();
            
            this.WhenAnyValue(x => x.IsBusy)
                .Skip(1) // a change, not the initial false: that would close whatever popup is open
                .DistinctUntilChanged()
                .ObserveOn(RxApp.MainThreadScheduler)
                .SubscribeOn(RxApp.TaskpoolScheduler)
                .Do(IsLoadingIndicatorShow)
                .SubscribeSafe();
            
            // The handler is attached for the life of the instance and detached only in the
            // finalizer; it holds this view model only weakly, so the connectivity source does not
            // keep it reachable.
            connectivityHandler = CreateWeakConnectivityHandler(new WeakReference<BaseViewModel>(this));
            ConnectionMonitor.Connectivity.ConnectivityChanged += connectivityHandler;
            // Sets IsOffline from the current connection type at once, before any connectivity
            // event arrives.
            CheckConnection();
        }

        /// <summary>
        /// The start-up content: when it is missing (first start) or the backend has newer content of a kind than the
        /// last download, the download popup for the kinds concerned, once the popups open now (a busy overlay) have
        /// closed. Gives whether the content is here when it closes (true when nothing was needed, and offline).
        /// </summary>
        protected IObservable<bool> DownloadStartAppDataIfNeed()
        {
            // Offline, no download can run, so the sequence reports the content as present
            // straight away.
            if (!ConnectionMonitor.Connectivity.IsConnected)
                return Observable.Return(true);
            var cachedDataManager = Locator.Current.GetService<ICachedDataManager>();
            // Used on first start, with both kinds marked as required.
            var all = new Dictionary<CachedDataType, bool> { { CachedDataType.Devices, true }, { CachedDataType.Exercises, true } };
            // The dictionary marks a kind true when it must be fetched; when no entry is true,
            // true is emitted at once. Otherwise a 200 ms timer on the main thread checks the
            // popup stack, and the first tick that finds it empty opens the popup. For example, if
            // a busy overlay closes after 500 ms, the ticks come at 200, 400 and 600 ms, so the
            // popup opens on the third.
            return Observable.FromAsync(() => cachedDataManager.IsNeedToDownload() ? Task.FromResult(all) : cachedDataManager.IsSomeCachedDataNeedUpdate())
                .SelectMany(required => !required.ContainsValue(true) ? Observable.Return(true)
                    : Observable.Interval(TimeSpan.FromMilliseconds(200), RxApp.MainThreadScheduler)
                        .FirstAsync(_ => PopupNavigation.Instance.PopupStack.Count == 0)
                        .SelectMany(_ => Observable.Create<bool>(observer =>
                        {
                            var popup = new DownloadUserDataPopup(cachedDataManager, Locator.Current.GetService<IProgramManager>(),
                                Locator.Current.GetService<IDeviceManager>(), ConnectionMonitor.Connectivity,
                                required.GetValueOrDefault(CachedDataType.Exercises), required.GetValueOrDefault(CachedDataType.Devices));
                            // The popup's completion drives the sequence: its success flag is the
                            // single value emitted, and then the sequence completes.
                            popup.DownloadProcessCompleted = succeeded => { observer.OnNext(succeeded); observer.OnCompleted(); };
                            PopupNavigation.Instance.PushAsync(popup);
                            // Nothing is undone on unsubscribe, so the popup stays open if the
                            // subscriber goes away.
                            return Disposable.Empty;
                        })));
        }

        ~BaseViewModel()
        {
            // Runs when the instance is collected, which the weak handler allows, and detaches the
            // handler from the connectivity source.
            ConnectionMonitor.Connectivity.ConnectivityChanged -= connectivityHandler;
        }

        private static ConnectivityChangedEventHandler CreateWeakConnectivityHandler(WeakReference<BaseViewModel> weakSelf)
        {
            return (sender, e) =>
            {
                // If the view model has already been collected, the event is ignored.
                if (weakSelf.TryGetTarget(out var target))
                {
                    target.OnConnectivityChanged(sender, e);
                }
            };
        }

        private void OnConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            if (e.IsConnected)
            {
                OnConnectionEstablished();
            }
            else
            {
                OnConnectionLost();
            }
        }

        /// <summary>
        /// With the banner enabled, IsOffline is worked out again from the current connection type
        /// rather than set directly.
        /// </summary>
        protected virtual void OnConnectionLost()
        {
            if (NeedToShowPopup)
            {
                ConnectionMonitor.OpenPopup();
            }

            if (NeedToShowBanner)
            {
                CheckConnection();
            }
        }

        /// <summary>
        /// Mirrors OnConnectionLost: it closes the connection popup and clears IsOffline, each only
        /// when its flag is set.
        /// </summary>
        protected virtual void OnConnectionEstablished()
        {
            if (NeedToShowPopup)
            {
                ConnectionMonitor.ClosePopup();
            }
            
            if (NeedToShowBanner)
            {
                IsOffline = false;
            }
        }
        
        /// <summary>
        /// Runs on the main thread for each distinct IsBusy change: true pushes the activity
        /// indicator popup, and false asks the popup service to close a popup.
        /// </summary>
        private async void IsLoadingIndicatorShow(bool isShow)
        {
            if (isShow)
            {
                await PopUpNavigationService.ShowPopUp(typeof(CustomActivityIndicator));
            }
            else
            {
                await PopUpNavigationService.ClosePopUp();
            }
        }
        
        /// <summary>
        /// Changes IsBusy only until the first call with false. For example, true and then false
        /// shows and hides the overlay, and any later call from any view model is ignored.
        /// </summary>
        protected void ChangeBusyStatusIfFirst(bool toStatus)
        {
            if (isFirstLoading)
            {
                IsBusy = toStatus;
                if (!toStatus)
                {
                    isFirstLoading = false; 
                }
            }
        }
        
        private void CheckConnection()
        {
            // WiFi and Cellular count as online, and CellularDisabled and None as offline; any
            // other value leaves IsOffline as it was.
            switch (ConnectionMonitor.GetInternetConnectionType())
            {
                case Enums.InternetConnectionType.WiFi:
                case Enums.InternetConnectionType.Cellular:
                    IsOffline = false;
                    break;
                case Enums.InternetConnectionType.CellularDisabled:
                case Enums.InternetConnectionType.None:
                    IsOffline = true;
                    break;
            }
        }

        #region Navigation

        /// <summary>
        /// The default navigation hooks emit one Unit and complete, so a caller waiting on them
        /// goes on at once.
        /// </summary>
        public virtual IObservable<Unit> WhenNavigatedFrom(INavigationParameters parameters) => Observable.Return(Unit.Default);
        
        public virtual IObservable<Unit> WhenNavigatedTo(INavigationParameters parameters) => Observable.Return(Unit.Default);
        
        public virtual IObservable<Unit> WhenNavigatingTo(INavigationParameters parameters) => Observable.Return(Unit.Default);

        protected virtual void HandleActivation() {}

        protected virtual void HandleDeactivation() {}

        #endregion
    }
}
