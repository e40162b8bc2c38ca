using System;
using System.Collections.Generic;
using System.Reactive;
using Sextant;

namespace QuataNia.ViewModels
{
    /// <summary>
    /// The view model of a tabbed page; TabViewModels are the view models of its tabs, in tab
    /// order.
    /// </summary>
    public class BaseTabbedPageViewModel : BaseViewModel
    {
        public IList<BaseViewModel> TabViewModels { get; } = new List<BaseViewModel>();

        /// <summary>
        /// The parameters the tabbed page was opened with (CreateTabs, SelectTab, ...), kept for its page.
        /// </summary>
        public INavigationParameters Parameters { get; private set; }

        public override IObservable<Unit> WhenNavigatingTo(INavigationParameters parameters)
        {
            Parameters = parameters;
            return base.WhenNavigatingTo(parameters);
        }

        /// <summary>
        /// Leaving the tabbed page leaves each of its tabs too.
        /// </summary>
        protected void ProcessNavigatedFromTab(INavigationParameters parameters)
        {
            foreach (var tab in TabViewModels)
                tab.WhenNavigatedFrom(parameters).Subscribe();
        }
    }
}
