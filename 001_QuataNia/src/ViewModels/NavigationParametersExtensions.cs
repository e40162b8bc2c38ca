using System;
using Sextant;

namespace QuataNia.ViewModels
{
    /// <summary>
    /// Tells a tabbed page view model which tabs to build and which one to show first; it reads
    /// them back under TabsKey and SelectedTabKey.
    /// </summary>
    public static class NavigationParametersExtensions
    {
        public const string TabsKey = "Tabs";
        public const string SelectedTabKey = "SelectedTab";

        /// <summary>
        /// The tabs, one per view model type, in the order given.
        /// </summary>
        public static void CreateTabs(this NavigationParameters parameters, params Type[] tabViewModels)
        {
            parameters.Add(TabsKey, tabViewModels);
        }

        public static void SelectTab(this NavigationParameters parameters, Type tabViewModel)
        {
            parameters.Add(SelectedTabKey, tabViewModel);
        }
    }
}
