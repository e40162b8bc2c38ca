/*
 * Shows three privacy switches and stores each change on the backend. Arrival fetches the settings
 * and shows them before the base navigation continues. Each switch has its own stream that skips
 * its first value and any change made while settings are shown. Its requests run one after
 * another, and each response is shown again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reactive;
using System.Reactive.Linq;
using QuataNia.Model.Privacy;
using QuataNia.Services.Interfaces;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Sextant;

namespace QuataNia.ViewModels
{
    /// <summary>
    /// The three privacy switches, as the backend holds them: shown on arrival, and each change stored
    /// there at once.
    /// </summary>
    public class PrivacyPageViewModel : BaseViewModel
    {
        private readonly INetworkService _networkService;

        /// <summary>Set while the backend's values are shown, so showing them stores nothing.</summary>
        private bool _showing;

        [Reactive] public bool IsCommunityVisibilityToggled { get; set; }

        [Reactive] public bool IsShareResultsToggled { get; set; }

        [Reactive] public bool IsRankingsToggled { get; set; }

        public ReactiveCommand<Unit, Unit> GoBackCommand { get; }

        public PrivacyPageViewModel(INetworkService networkService)
        {
            _networkService = networkService;
            GoBackCommand = ReactiveCommand.CreateFromTask(async () => await NavigationService.GoBack());
            // Each switch is tied to its own settings key.
            StoreChanges(x => x.IsCommunityVisibilityToggled, PrivacySettings.CommunityVisibility);
            StoreChanges(x => x.IsShareResultsToggled, PrivacySettings.ShareResults);
            StoreChanges(x => x.IsRankingsToggled, PrivacySettings.Rankings);
        }

        /// <summary>
        /// Concat makes the base navigation wait until the fetched settings are shown.
        /// </summary>
        public override IObservable<Unit> WhenNavigatedTo(INavigationParameters parameters) =>
            Observable.FromAsync(async () => Show(await _networkService.GetUserPrivacySettings()))
                .Concat(base.WhenNavigatedTo(parameters));

        /// <summary>
        /// Skip(1) drops the value present at subscription; Select with Concat sends one request at
        /// a time, in the order of the changes, and each returned list is shown so the switches
        /// follow the backend's answer.
        /// </summary>
        private void StoreChanges(Expression<Func<PrivacyPageViewModel, bool>> toggle, string key) =>
            this.WhenAnyValue(toggle).Skip(1).Where(_ => !_showing)
                .Select(value => Observable.FromAsync(() => _networkService.SetUserPrivacySettings(new PrivacySettings { Key = key, Value = value })))
                .Concat()
                .Subscribe(Show);

        private void Show(List<PrivacySettings> settings)
        {
            // A null answer keeps the switches as they are.
            if (settings == null)
                return;
            // A key missing from the list reads as off.
            bool Value(string key) => settings.FirstOrDefault(s => s.Key == key)?.Value ?? false;
            // Property changes are delivered synchronously, so the flag is still set while the
            // filter in StoreChanges sees these three assignments.
            _showing = true;
            IsCommunityVisibilityToggled = Value(PrivacySettings.CommunityVisibility);
            IsShareResultsToggled = Value(PrivacySettings.ShareResults);
            IsRankingsToggled = Value(PrivacySettings.Rankings);
            _showing = false;
        }
    }
}
