using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;
using QuataNia.Common.Constants;
using QuataNia.Common.Enums;
using QuataNia.Model;
using QuataNia.Services.Impl.Firebase;
using QuataNia.Services.Interfaces;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Sextant;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace QuataNia.ViewModels
{
    /// <summary>
    /// ViewModel for CommunityPage
    /// </summary>
    public class CommunityPageViewModel : BaseViewModel
    {
        readonly INetworkService NetworkService;

        /// <summary> How many items to load </summary>
        int LoadBy;

        [Reactive]
        public ReactiveCommand<FeedPost, Unit> OpenLinkCommand { get; set; }

        /// <summary>
        /// Go to previous tab
        /// </summary>
        [Reactive]
        public ReactiveCommand<FeedPost, Unit> GoBackCommand { get; set; }

        /// <summary>
        /// Go to friendlist page
        /// </summary>
        [Reactive]
        public ReactiveCommand<Unit, Unit> GoFriendlistCommand { get; set; }

        /// <summary>
        /// Feed items
        /// </summary>
        [Reactive]
        public ObservableCollection<IFeedItem> Feed { get; set; }

        [Reactive]
        public bool IsActivityIndicatorVisible { get; set; }

        /// <summary> Are we loading more threads </summary>
        [Reactive]
        public bool IsLoadingMoreData { get; set; }

        /// <summary>
        /// Latest forum item we are fetching
        /// </summary>
        [Reactive]
        internal int LastVisibleItemId { get; set; }

        /// <summary>
        /// New notifications
        /// </summary>
        [Reactive]
        public string BadgeText { get; set; }

        [Reactive]
        public bool IsOfflineMode { get; set; }

        public CommunityPageViewModel(INetworkService networkService)
        {
            Feed = new ObservableCollection<IFeedItem>();
            LoadBy = 30;
            NetworkService = networkService;
            OpenLinkCommand = ReactiveCommand.CreateFromTask<FeedPost>(OpenLink);
            GoBackCommand = ReactiveCommand.CreateFromTask<FeedPost>(GoBack);

            GoFriendlistCommand = ReactiveCommand.CreateFromTask(GoSearchHandler);
            UpdateNewNotificationStatus();
            NeedToShowBanner = true;
        }

        /// <summary>
        /// Runs when the tab is shown. It only acts while a badge is visible and posts are loaded,
        /// because Max on an empty feed would throw.
        /// </summary>
        public void CommunityPageSelected()
        {
            if (BadgeText != null && Feed.Count > 0)
            {
                try
                {
                    // The newest post date becomes the last-seen mark. UpdateNewNotificationStatus
                    // compares new posts against it, so it is stored as UTC.
                    var lastSeenFeed = Feed.Max(f => f.Date);
                    Plugin.Settings.CrossSettings.Current.AddOrUpdateValue(DataKey.LastSeenFeedDate, lastSeenFeed.UtcDateTime);
                    BadgeText = null;
                }
                catch (Exception e)
                {
                    CrossFirebaseCrashlytics.Current.LogException(e);
                }
            }
        }

        /// <summary>
        /// async void, so callers cannot await it. Every failure must be caught here, and the badge
        /// may appear after construction has finished.
        /// </summary>
        private async void UpdateNewNotificationStatus()
        {
            DateTime maxSavedDate = Plugin.Settings.CrossSettings.Current.GetValueOrDefault(DataKey.LastSeenFeedDate, DateTime.MinValue);
            // No saved mark means the feed has never been viewed, so the badge shows without a
            // network call.
            if (maxSavedDate == DateTime.MinValue)
            {
                BadgeText = "0";
            }
            else if (ConnectionMonitor.Connectivity.IsConnected)
            {
                try
                {
                    // Only the two newest posts are fetched, just to learn whether anything is
                    // newer than the mark. An empty result makes Max throw, which is caught and
                    // logged.
                    var latest = await NetworkService.GetCommunityFeed(2);
                    if (latest.Max(x => x.Date).UtcDateTime > maxSavedDate)
                    {
                        BadgeText = "0";
                    }
                }
                catch (Exception e)
                {
                    CrossFirebaseCrashlytics.Current.LogException(e);
                }
            }
        }

        async Task GoBack(FeedPost obj)
        {
            MessagingCenter.Send(this, "GoToPreviousTab");
        }

        async Task OpenLink(FeedPost post)
        {
            var para = new Sextant.NavigationParameters();
            para.Add("url", post.Link);
            await NavigationService.Navigate<CommunityWebViewPageViewModel>(para);
        }

        private async Task GoSearchHandler()
        {
            await NavigationService.Navigate<FriendslistPageViewModel>();
        }

        public async Task InitialFeedLoad()
        {
            if (ConnectionMonitor.Connectivity.IsConnected)
            {
                try
                {
                    IsLoadingMoreData = true;
                    // Sets IsLoadingMoreData so LoadNext cannot page in while the first page is
                    // loading.
                    ChangeBusyStatusIfFirst(true);

                    //This is the most recent items
                    var feed = await NetworkService.GetCommunityFeed(LoadBy);
                    // Replaces the whole collection rather than merging, so a reload after
                    // reconnecting discards any pages loaded earlier.
                    this.Feed = new ObservableCollection<IFeedItem>(feed);

                    CheckOfflineMode();

                }
                catch (Exception e)
                {
                    CrossFirebaseCrashlytics.Current.LogException(e);
                }
                finally
                {
                    // Runs even on failure, so paging and the busy indicator are never left stuck.
                    IsLoadingMoreData = false;
                    ChangeBusyStatusIfFirst(false);
                }
            }
            else
            {
                OnConnectionLost();
            }
        }

        public async Task LoadNext()
        {
            // Prevents overlapping page requests when the list asks for more several times in a
            // row.
            if (this.IsLoadingMoreData == false)
            {
                this.IsLoadingMoreData = true;

                try
                {
                    // The oldest loaded date is the paging cursor. With an empty feed, Min throws
                    // and the call only logs.
                    var last = Feed.Min(f => f.Date);
                    var newItems = await NetworkService.GetCommunityFeed(LoadBy, afterDateUtc: last.UtcDateTime);

                    //There are no more previous items to load
                    if (!newItems.Any())
                    {
                        // The finally block still clears the loading flag on this early return.
                        return;
                    }

                    if (Feed.Any())
                    {
                        foreach (var newItem in newItems)
                        {
                            // Appends in place, so bindings receive per-item notifications instead
                            // of a new collection.
                            Feed.Add(newItem);
                        }
                    }
                    else
                    {
                        var unionAll = Feed.ToList().Concat(newItems);
                        Feed = new ObservableCollection<IFeedItem>(unionAll);
                    }

                }
                catch (Exception e)
                {
                    CrossFirebaseCrashlytics.Current.LogException(e);
                }
                finally
                {
                    IsLoadingMoreData = false;
                }
            }
            GC.Collect();
        }

        protected override void OnConnectionLost()
        {
            base.OnConnectionLost();

            CheckOfflineMode();
        }

        protected override async void OnConnectionEstablished()
        {
            base.OnConnectionEstablished();

            await InitialFeedLoad();
        }

        private void CheckOfflineMode()
        {
            // Offline mode shows only when nothing is loaded. Posts already on screen stay visible
            // while offline.
            this.IsOfflineMode = IsOffline && (Feed == null || Feed.Count == 0);
        }

        public override IObservable<Unit> WhenNavigatedTo(INavigationParameters parameters)
        {
            CrossFirebaseAnalytics.Current.SetCurrentScreen(AnalyticsEventId.Feed.FeedPage,
                                                $"{nameof(CommunityPageViewModel)}");
            return base.WhenNavigatedTo(parameters);
        }

    }
}
