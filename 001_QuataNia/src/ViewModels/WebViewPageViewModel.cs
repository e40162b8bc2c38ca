/*
 * Routes URLs met by a web page view. The start address comes from the navigation parameters, and
 * delegates exposed as properties handle each URL. A login URL opens the login page, a URL with a
 * token query value loads the profile and then the welcome page, and terms or declaration paths
 * open in a separate web view page. Each decision returns a platform-adjusted flag.
 */
using System;
using System.IO;
using System.Reactive;
using System.Reactive.Linq;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Sextant;
using Xamarin.Forms;
using QuataNia.Common.Enums;
using QuataNia.Services.Interfaces;

namespace QuataNia.ViewModels
{
	public class WebViewPageViewModel : BaseViewModel
	{
		const string _loginPageUrl = "norbetia://app.company.example/login";
		const string _agb = "/agb";
		const string _declaration = "/consent-declaration";
		string WelcomePagePath => Path.Combine("NavigationPage", "WelcomePage");

		readonly string _baseUrl = Urls.BaseUrl;

		readonly IUserManagement _userManagement;

		[Reactive]
		public Func<string, bool> OnSuccess { get; set; }
		[Reactive]
		public Action<string> UrlHandledCommand { get; set; }
		[Reactive]
		public Action<string> LinkToPageCommand { get; set; }
		[Reactive]
		public ReactiveCommand<Unit, Unit> GoBackCommand { get; set; }
		public ReactiveCommand<Unit, Unit> UrlGoBackCommand => GoBackCommand;
		[Reactive]
		public UrlWebViewSource Url { get; set; }

		string _homeUrl;

		public WebViewPageViewModel(IUserManagement userManagement)
		{
			OnSuccess = OnShoudOverrideUrl;
			UrlHandledCommand = OnUrlLoading;
			LinkToPageCommand = OnLinkToPage_Handler;
			this._userManagement = userManagement;
			GoBackCommand = ReactiveCommand.CreateFromTask(async () => await NavigationService.GoBack());
		}

		public override IObservable<Unit> WhenNavigatedTo(INavigationParameters parameters)
		{
			// A missing or empty Url parameter leaves Url unchanged.
			_homeUrl = parameters[DataKey.Url] as string;

			if (!string.IsNullOrEmpty(_homeUrl))
			{
				Url = _homeUrl.StartsWith("http", StringComparison.OrdinalIgnoreCase)
					? new UrlWebViewSource
					{
						Url = _homeUrl
					}
					: new UrlWebViewSource
					{
						Url = _baseUrl + _homeUrl
					};
			}
			return base.WhenNavigatedTo(parameters);
		}

		async void OnUrlLoading(string url)
		{
			await NavigationService.Navigate<LoginPageViewModel>(new NavigationParameters
			{
				{ DataKey.BackToStartPage, true }
			});
		}

		async void OnLinkToPage_Handler(string url)
		{
			await NavigationService.Navigate<SimpleWebViewPageViewModel>(new NavigationParameters
			{
				{ DataKey.Url, url }
			});
		}

		async void OnLogin(string token)
		{
			// IsBusy is cleared on both the success path and the failure path.
			IsBusy = true;
			if (await _userManagement.GetProfile(token))
			{
				await NavigationService.Navigate<WelcomePageViewModel>(null, null, true, false, true);
				IsBusy = false;
				return;
			}
			IsBusy = false;
			UserDialogs.Alert(Resx.AppResources.UnknownError);
		}

		bool OnShoudOverrideUrl(string url)
		{
			// The checks run in this order, so a login URL that also contains "token=" goes to the
			// login page. A "token=" URL with an empty token value skips the path checks and falls
			// to the default.
			if (url.Contains(_loginPageUrl))
			{
				OnUrlLoading(url);
				return IsNeedToIntercept(false);
			}
			else if (url.Contains("token="))
			{
				Uri uri = new Uri(url);
				string token = System.Web.HttpUtility.ParseQueryString(uri.Query).Get("token");

				if (!string.IsNullOrEmpty(token))
				{
					// OnLogin is async void, so the flag returns before the profile request
					// finishes.
					OnLogin(token);
					return IsNeedToIntercept(false);
				}
			}
			else if (url.Contains(_agb) || url.Contains(_declaration))
			{
				OnLinkToPage_Handler(url);
				return IsNeedToIntercept(false);
			}
			return IsNeedToIntercept(true);
		}

		/// <summary>
		/// Handled URLs pass false and unhandled ones pass true. iOS returns the value unchanged,
		/// Android inverts it, and any other platform gets false.
		/// </summary>
		bool IsNeedToIntercept(bool defaultValue)
		{
			bool result = false;
			switch (Device.RuntimePlatform)
			{
				case Device.iOS:
					result = defaultValue;
					break;
				case Device.Android:
					result = !defaultValue;
					break;
			}
			return result;
		}
	}
}
