using System;
using System.Collections.Generic;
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
        /// Leaving the tabbed page leaves each of its tabs too.
        /// </summary>
        protected void ProcessNavigatedFromTab(INavigationParameters parameters)
        {
            foreach (var tab in TabViewModels)
                tab.WhenNavigatedFrom(parameters).Subscribe();
        }
    }
}
