/*
 * Loads the friend list on every arrival and shapes it for the page. Load and the accept and
 * decline commands all end in Show, so each server answer rebuilds both lists and the heights and
 * progress derived from them. ChangeTypeCommand only switches between the friends and groups tabs
 * and bolds the matching button.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using QuataNia.Model.Friendslist;
using QuataNia.Resx;
using QuataNia.Services.Interfaces;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Sextant;
using Xamarin.Forms;

namespace QuataNia.ViewModels
{
    /// <summary>
    /// The friends list: incoming requests to accept or decline, the friends, filled up with dummy rows
    /// that invite to add one until FriendsGoal are there (the progress banner counts toward it), and the
    /// friends/groups switch. It loads on every arrival, so a friend added on the search page shows.
    /// </summary>
    public class FriendslistPageViewModel : BaseViewModel
    {
        /// <summary>
        /// The number of friends the user is asked to reach; with fewer real friends, the list is
        /// padded with dummy rows up to this count.
        /// </summary>
        private const int FriendsGoal = 3;

        /// <summary>A row's height in the page's lists (a separator line and the 65 of the row).</summary>
        private const double RowHeight = 66;

        private readonly INetworkService _networkService;

        [Reactive] public List<FriendsSearchResult> Friends { get; set; } = new List<FriendsSearchResult>();

        [Reactive] public List<FriendsSearchResult> RequestsIn { get; set; } = new List<FriendsSearchResult>();

        [Reactive] public bool IsHaveInvitations { get; set; }

        [Reactive] public double HeightFriendsArea { get; set; }

        [Reactive] public double HeightInvitationsArea { get; set; }

        [Reactive] public bool IsFirstPageOpened { get; set; } = true;

        [Reactive] public FontAttributes FirstButtonFontAttributes { get; set; } = FontAttributes.Bold;

        [Reactive] public FontAttributes SecondButtonFontAttributes { get; set; }

        [Reactive] public bool IsProgressShouldBeShown { get; set; }

        [Reactive] public int ProgressIndex { get; set; }

        /// <summary>One entry per friend of the goal: the progress bar's steps.</summary>
        public int[] ProgressCount { get; } = Enumerable.Range(1, FriendsGoal).ToArray();

        public ReactiveCommand<string, Unit> ChangeTypeCommand { get; }

        public ReactiveCommand<Unit, Unit> GoBackCommand { get; }

        public ReactiveCommand<Unit, Unit> GoSearchCommand { get; }

        public ReactiveCommand<FriendsSearchResult, Unit> AcceptRequestIn { get; }

        public ReactiveCommand<FriendsSearchResult, Unit> DeclineRequestIn { get; }

        public FriendslistPageViewModel(INetworkService networkService)
        {
            _networkService = networkService;
            // "0" selects the friends tab; any other string selects the groups tab.
            ChangeTypeCommand = ReactiveCommand.Create<string>(type =>
            {
                IsFirstPageOpened = type == "0";
                FirstButtonFontAttributes = IsFirstPageOpened ? FontAttributes.Bold : FontAttributes.None;
                SecondButtonFontAttributes = IsFirstPageOpened ? FontAttributes.None : FontAttributes.Bold;
            });
            GoBackCommand = ReactiveCommand.CreateFromTask(async () => await NavigationService.GoBack());
            GoSearchCommand = ReactiveCommand.CreateFromTask(async () => await NavigationService.Navigate<SearchPageViewModel>());
            // Accepting and declining both show the list the server returns, and Show leaves the
            // page as it is when that list is null.
            AcceptRequestIn = ReactiveCommand.CreateFromTask<FriendsSearchResult>(async person =>
                Show(await _networkService.RequestOrAcceptFriend(person.UserId)));
            DeclineRequestIn = ReactiveCommand.CreateFromTask<FriendsSearchResult>(async person =>
                Show(await _networkService.DeleteOrDeclineFriend(person.UserId)));
        }

        /// <summary>
        /// Concat makes the base's arrival observable run only after Load has completed.
        /// </summary>
        public override IObservable<Unit> WhenNavigatedTo(INavigationParameters parameters) =>
            Observable.FromAsync(Load).Concat(base.WhenNavigatedTo(parameters));

        private async Task Load()
        {
            IsBusy = true;
            Show(await _networkService.GetFriendlist());
            IsBusy = false;
        }

        /// <summary>
        /// A failed call (null) leaves the lists as they were.
        /// </summary>
        private void Show(Friendlist list)
        {
            if (list == null)
                return;
            var friends = list.Friends.ToList();
            // The padding guarantees at least FriendsGoal rows, so friends[0] below always exists.
            // For example, one friend gives one real row and two dummies.
            for (var i = friends.Count; i < FriendsGoal; i++)
                friends.Add(new FriendsSearchResult
                {
                    IsDummy = true,
                    FirstName = AppResources.FriendDummyFirstName,
                    LastName = AppResources.FriendDummyLastName
                });
            // The first row of each list hides its separator line.
            friends[0].IsNotShowSeparationLine = true;
            if (list.Requests.Any())
                list.Requests[0].IsNotShowSeparationLine = true;

            RequestsIn = list.Requests;
            IsHaveInvitations = list.Requests.Any();
            // Each area is sized to its rows: for example, two requests give 132.
            HeightInvitationsArea = list.Requests.Count * RowHeight;
            Friends = friends;
            // Dummy rows count too: with one friend, the three rows give 198.
            HeightFriendsArea = friends.Count * RowHeight;
            // Counts only real friends, capped at the goal. For example, five friends give index 3
            // and hide the banner; two give index 2 and show it.
            ProgressIndex = Math.Min(list.Friends.Count, FriendsGoal);
            IsProgressShouldBeShown = list.Friends.Count < FriendsGoal;
        }
    }
}
