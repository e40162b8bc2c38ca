using System;
using System.Linq;
using QuataNia.Common.Enums;
using QuataNia.ViewModels;
using ReactiveUI;
using ReactiveUI.XamForms;
using Sextant;
using Splat;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;

namespace QuataNia.Views
{
    /// <summary>
    /// The tabs of the guided tour: the tabs the navigation parameters name (CreateTabs/SelectTab),
    /// of which only ClickableTab can be tapped (MockedTabbedPageRenderer). Android back leaves the
    /// tour.
    /// </summary>
    public partial class MockedAppTabbedPage : ReactiveTabbedPage<MockedAppTabbedPageViewModel>
    {
        public BaseTabPage<BaseViewModel> ClickableTab { get; set; }

        public MockedAppTabbedPage()
        {
            On<Android>().SetToolbarPlacement(ToolbarPlacement.Bottom);
            On<Android>().SetIsSwipePagingEnabled(false);
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (ViewModel?.Parameters != null && Children.Count == 0)
                CreateTabs(ViewModel.Parameters);
        }

        /// <summary>
        /// One page per tab view model, each page and view model from the container, as navigation
        /// makes them.
        /// </summary>
        private void CreateTabs(INavigationParameters parameters)
        {
            var tabs = parameters[NavigationParametersExtensions.TabsKey] as Type[] ?? Array.Empty<Type>();
            foreach (var tabViewModelType in tabs)
            {
                var page = (Page)Locator.Current.GetService(typeof(IViewFor<>).MakeGenericType(tabViewModelType));
                var tabViewModel = (BaseViewModel)Locator.Current.GetService(tabViewModelType);
                ((IViewFor)page).ViewModel = tabViewModel;
                ViewModel.TabViewModels.Add(tabViewModel);
                Children.Add(page);
            }

            var selected = parameters[NavigationParametersExtensions.SelectedTabKey] as Type;
            CurrentPage = Children.FirstOrDefault(page => page.BindingContext?.GetType() == selected) ?? Children.FirstOrDefault();
            ClickableTab = Children.OfType<BaseTabPage<BaseViewModel>>()
                .FirstOrDefault(page => page.AutomationId == parameters[DataKey.ClickableTab] as string);
            if (ClickableTab != null)
                ClickableTab.ClipOnboardingCategory = parameters[DataKey.ClipOnboardingCategory] as string;
        }

        /// <summary>
        /// Each arrival on the tour is an arrival on its current tab too.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            (CurrentPage?.BindingContext as INavigable)?.WhenNavigatedTo(new NavigationParameters()).Subscribe();
        }

        protected override bool OnBackButtonPressed()
        {
            ViewModel?.GoBackAndroid();
            return true;
        }
    }
}
