using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using ReactiveUI;
using Sextant;
using Splat;
using Xamarin.Forms;

namespace QuataNia.ViewModels
{
    /// <summary>
    /// The main tabs: one view model per type the CreateTabs parameter names, in that order, and the tab SelectTab
    /// names shown first (else the first). The tabs take part in the tabbed page's navigation hooks.
    /// </summary>
    public class AppTabbedPageViewModel : BaseTabbedPageViewModel
    {
        private bool _isStartAppDataChecked;

        public BaseViewModel SelectedTab { get; private set; }

        /// <summary>
        /// While the tabs are up, a lost connection opens the no-connection popup; its closing is told to the tour's tabs.
        /// </summary>
        public AppTabbedPageViewModel()
        {
            NeedToShowPopup = true;
            ConnectionMonitor.WhenAnyValue(x => x.IsConnectivityDialogShown).Skip(1).Where(shown => !shown)
                .Subscribe(_ => MessagingCenter.Send(this, "NoConnectionPopupClosed"));
        }

        public override IObservable<Unit> WhenNavigatingTo(INavigationParameters parameters)
        {
            TabViewModels.Clear();
            if (parameters?[NavigationParametersExtensions.TabsKey] is Type[] tabs)
                foreach (var tab in tabs)
                    TabViewModels.Add((BaseViewModel)Locator.Current.GetService(tab));
            // The community tab comes with the tabs the app names.
            TabViewModels.Add(Locator.Current.GetService<CommunityPageViewModel>());
            var selected = parameters?[NavigationParametersExtensions.SelectedTabKey] as Type;
            SelectedTab = TabViewModels.FirstOrDefault(tab => tab.GetType() == selected) ?? TabViewModels.FirstOrDefault();
            return ForEachTab(tab => tab.WhenNavigatingTo(parameters)).Concat(base.WhenNavigatingTo(parameters));
        }

        /// <summary>
        /// The first arrival of a start also checks the start-up content (missing or outdated: the download popup).
        /// </summary>
        public override IObservable<Unit> WhenNavigatedTo(INavigationParameters parameters)
        {
            if (!_isStartAppDataChecked)
                DownloadStartAppDataIfNeed().SubscribeSafe();
            _isStartAppDataChecked = true;
            return ForEachTab(tab => tab.WhenNavigatedTo(parameters)).Concat(base.WhenNavigatedTo(parameters));
        }

        public override IObservable<Unit> WhenNavigatedFrom(INavigationParameters parameters)
        {
            ProcessNavigatedFromTab(parameters);
            return base.WhenNavigatedFrom(parameters);
        }

        private IObservable<Unit> ForEachTab(Func<BaseViewModel, IObservable<Unit>> hook) =>
            TabViewModels.Select(hook).Concat().LastOrDefaultAsync().Select(_ => Unit.Default);
    }
}
