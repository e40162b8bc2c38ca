/*
 * Hosts the app's bottom tab bar. Each tab is a page resolved from the Splat locator for one of
 * the view model's tab view models. Before every tab switch it records the page being left, so the
 * community tab can go back to it. It sends a Firebase Analytics event when the community, office
 * or exercises tab becomes current. The hardware back button never leaves this page: it only
 * switches to the office tab.
 */
using QuataNia.ViewModels;
using ReactiveUI;
using ReactiveUI.XamForms;
using System.Linq;
using System.Reactive.Disposables;
using QuataNia.Services;
using QuataNia.Services.Impl.Firebase;
using QuataNia.Common.Enums;
using FFImageLoading;
using Splat;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Item = QuataNia.BLE.Model.Item;
using TabbedPage = Xamarin.Forms.TabbedPage;

namespace QuataNia.Views
{
    public partial class AppTabbedPage : ReactiveTabbedPage<AppTabbedPageViewModel>
    {
        public Page PreviousPage { get; set; }

        public AppTabbedPage()
        {
            // These Android settings put the bar at the bottom and turn off swipe paging and
            // smooth scrolling, so tabs change only by tapping or from code.
            NavigationPage.SetHasNavigationBar(this, false);
            On<Android>().SetToolbarPlacement(ToolbarPlacement.Bottom);
            On<Android>().SetIsSwipePagingEnabled(false);
            On<Android>().SetIsSmoothScrollEnabled(false);
            SelectedTabColor = Color.White;
            UnselectedTabColor = Color.FromHex("#66FFFFFF");
            BarBackgroundColor = Color.FromHex("#313435");
            BarTextColor = Color.White;
            InitializeComponent();
            // The community tab's back goes to the tab shown before it.
            MessagingCenter.Subscribe<CommunityPageViewModel>(this, "GoToPreviousTab", sender =>
            {
                // The sender must be one of this page's own tab view models, so messages from
                // another instance are ignored, and a previous page must have been recorded.
                if (ViewModel?.TabViewModels.Contains(sender) == true && PreviousPage != null)
                    GoBack();
            });
        }

        ~AppTabbedPage()
        {
        }

        /// <summary>
        /// The tabs are the pages (IViewFor) of the view model's tab view models, in order.
        /// </summary>
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // Clearing first keeps a new binding context from adding duplicate tabs.
            Children.Clear();
            foreach (var tab in ViewModel?.TabViewModels ?? Enumerable.Empty<BaseViewModel>())
            {
                // The view is looked up by the tab's concrete type, so a CommunityPageViewModel
                // tab resolves the registered IViewFor<CommunityPageViewModel>, which must be a
                // Page for the cast to succeed.
                var page = (Page)Locator.Current.GetService(typeof(IViewFor<>).MakeGenericType(tab.GetType()));
                ((IViewFor)page).ViewModel = tab;
                Children.Add(page);
                // ViewModel cannot be null here, because the loop has no items when it is null.
                if (tab == ViewModel.SelectedTab)
                    CurrentPage = page;
            }
        }

        protected override void OnPropertyChanging(string propertyName = null)
        {
            base.OnPropertyChanging(propertyName);
            // This runs before the change, so CurrentPage still holds the page being left, and
            // GoBack later restores it.
            if (propertyName == nameof(CurrentPage))
            {
                PreviousPage = CurrentPage;
            }
        }

        protected override void OnCurrentPageChanged()
        {
            base.OnCurrentPageChanged();
            Title = CurrentPage?.Title;
            // Tabs are told apart by the AutomationId set on their pages, and any other id sends
            // no event.
            var pageId = CurrentPage.AutomationId;
            switch (pageId)
            {
                case "community":
                    // Besides logging the event, the community tab's view model is told it was
                    // selected, if the page's binding context is one.
                    CrossFirebaseAnalytics.Current.SendEvent(AnalyticsEventId.Feed.FeedInteraction.FeedMenuButton);
                    (CurrentPage.BindingContext as CommunityPageViewModel)?.CommunityPageSelected();
                    break;
                case "office":
                    CrossFirebaseAnalytics.Current.SendEvent(AnalyticsEventId.Office.OfficeInteraction.MenuButton);
                    break;
                case "exercises":
                    CrossFirebaseAnalytics.Current.SendEvent(AnalyticsEventId.Exercise.Interaction.MenuButton);
                    break;
            }
        }

        void GoBack()
        {
            CurrentPage = PreviousPage;
        }

        void GoToLandingTab()
        {
            // If no child has the office id, this sets CurrentPage to null.
            CurrentPage = Children.FirstOrDefault(p => p.AutomationId == "office");
        }

        protected override bool OnBackButtonPressed()
        {
            // This returns true on every path, so the back press is always handled here. From any
            // tab other than office it switches to office, and on office it does nothing.
            if (CurrentPage.AutomationId != "office")
            {
                CurrentPage = Children.FirstOrDefault(p => p.AutomationId == "office");
            }
            return true;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The navigation bar is reset to the tab bar's background colour on each appearance,
            // because other pages set their own colour.
            DependencyService.Get<Services.Interfaces.IWindowService>()?.SetWindowNavigationBarColor(Color.FromHex("#313435"), false);
        }
    }
}
