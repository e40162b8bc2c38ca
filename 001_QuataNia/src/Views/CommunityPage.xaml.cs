using System;
using System.Linq;
using QuataNia.Model;
using QuataNia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuataNia.Views
{
    /// <summary>
    /// The community tab: the feed, newest first; reaching its last row loads the older page, and a tapped
    /// post opens in the community web view.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommunityPage : BaseTabPage<CommunityPageViewModel>
    {
        public CommunityPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The feed loads with the tabs; a tab opened before it arrived is seen once it has.
        /// </summary>
        protected override async void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (ViewModel == null)
                return;
            await ViewModel.InitialFeedLoad();
            if ((Parent as TabbedPage)?.CurrentPage == this)
                ViewModel.CommunityPageSelected();
        }

        private void OnFeedItemTapped(object sender, ItemTappedEventArgs e)
        {
            FeedList.SelectedItem = null;
            if (e.Item is FeedPost post)
                ViewModel.OpenLinkCommand.Execute(post).Subscribe();
        }

        private async void OnFeedItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            if (e.Item == ViewModel.Feed.LastOrDefault())
                await ViewModel.LoadNext();
        }
    }
}
