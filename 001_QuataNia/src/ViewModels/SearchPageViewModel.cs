/*
 * Searches for people through the network service and sends friend requests from the results.
 * SearchCommand stores the returned list and flags the empty case for the view. AddFriend marks a
 * row as requested before sending the request, undoes the mark when the service returns null, and
 * otherwise keeps the returned Friendlist. IsBusy is raised around each network call, and
 * AddFriend stays disabled for a null row or one already marked as a friend.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Disposables;
using System.Threading.Tasks;
using System.Reactive.Linq;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Xamarin.Forms;
using Sextant;
using QuataNia.Services.Interfaces;
using Xamarin.Essentials;
using QuataNia.ViewModels.Base;
using QuataNia.Model;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Autofac;
using QuataNia.Common;
using QuataNia.Services.Impl;
using QuataNia.Config;
using QuataNia.Config.Default;
using QuataNia.Config.License;
using QuataNia.Services;
using Splat;
using Splat.Autofac;
using QuataNia.ViewModels.Office;
using Plugin.Settings;
using Plugin.Settings.Abstractions;
using QuataNia.Views.Pages;
using QuataNia.Views.Pages.Office;
using Rg.Plugins.Popup.Services;
using QuataNia.Views.Popups;
using QuataNia.Resx;
using QuataNia.Common.Constants;
using QuataNia.Enums;
using static QuataNia.Common.Enums.AnalyticsEventSource;
using static QuataNia.Common.Enums.AnalyticsEventId;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using QuataNia.Model.Friendslist;
using Plugin.Connectivity.Abstractions;
using QuataNia.Services.Impl.Api;
using QuataNia.Model.Api.Authentication;
using System.Security.Cryptography;
using Microsoft.AppCenter.Analytics;
using QuataNia.Enums.Cards;
using QuataNia.Services.Impl.Firebase;

namespace QuataNia.ViewModels
{
	public class SearchPageViewModel : BaseViewModel
	{
		[Reactive] public ReactiveCommand<Unit, Unit> GoBackCommand { get; set; }

		[Reactive] public Command<FriendsSearchResult> AddFriend { get; set; }

		[Reactive] public List<FriendsSearchResult> FriendsSearchResult { get; set; }
		[Reactive] public Friendlist FriendlistResult { get; set; }
		[Reactive] public bool IsShowNoSearchResultMessage { get; set; }

		/// <summary>
		/// Looks up people by name; the command's parameter is the name.
		/// </summary>
		[Reactive] public ReactiveCommand<string, Unit> SearchCommand { get; set; }

		IDataService _dataService;
		public INetworkService _networkService;
		public SearchPageViewModel(IDataService dataService, INetworkService networkService)
		{
			_dataService = dataService;
			_networkService = networkService;

			// Navigates back through Sextant, and the command counts as executing until that
			// navigation task completes.
			GoBackCommand = ReactiveCommand.CreateFromTask(async () =>
			{
				await NavigationService.GoBack();
			});

			// A friend can't be added again: with a command bound, its CanExecute decides whether the row's Add button is enabled.
			AddFriend = new Command<FriendsSearchResult>(async searchResult => await AddFriend_Handler(searchResult),
				searchResult => searchResult?.IsFriend == false);
			SearchCommand = ReactiveCommand.CreateFromTask<string>(Search_Handler);
		}

		/// <summary>
		/// A failed call shows as no result.
		/// </summary>
		async Task Search_Handler(string name)
		{
			IsBusy = true;
			// A null name is sent as an empty string, and a null response becomes an empty list,
			// so Count below never sees null.
			FriendsSearchResult = await _networkService.GetFriendsSearchResult(name ?? string.Empty) ?? new List<FriendsSearchResult>();
			IsShowNoSearchResultMessage = FriendsSearchResult.Count == 0;
			IsBusy = false;
		}

		async Task AddFriend_Handler(FriendsSearchResult searchResult)
		{
			IsBusy = true;

			// Marked before the call so the row shows the request at once; the mark is undone
			// below when the service returns null.
			searchResult.IsRequested = true;
			var temp = await _networkService.RequestOrAcceptFriend(searchResult.UserId);

			// A null result counts as failure: the row's mark is undone and FriendlistResult keeps
			// its previous value.
			if (temp==null)
			{
				searchResult.IsRequested = false;
				IsBusy = false;
			}
			else
			{
				FriendlistResult = temp;
				IsBusy = false;
			}
		}
		/// <summary>
		/// Declared with new, so it hides the base method rather than overriding it, and calls made
		/// through a BaseViewModel reference go straight to the base version; this one only
		/// forwards to it.
		/// </summary>
		public new IObservable<Unit> WhenNavigatedFrom(INavigationParameters parameters)
		{
			return base.WhenNavigatedFrom(parameters);
		}
	}
}
