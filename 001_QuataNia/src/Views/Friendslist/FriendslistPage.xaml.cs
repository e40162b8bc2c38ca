using QuataNia.Controls;
using QuataNia.Localization;
using QuataNia.ViewModels;
using FFImageLoading.Svg.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuataNia.Views.Friendslist
{
   
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FriendslistPage : BasePage<FriendslistPageViewModel>
    {
        /// <summary>
        /// Used for the "add more friends" link, its underline and the progress banner title, so
        /// these stay one color.
        /// </summary>
        private static readonly Color AccentColor = Color.FromHex("#049CAF");

        private FriendslistPage InternalFriendslistPage;
        private ListView lstView;
        private StackLayout AddFriendLink;
        private StackLayout ProgressBlock;
        private StackLayout ProgressText;
        private StackLayout ProgressCheckmark;

        public FriendslistPage()
        {
            InitializeComponent();
        }

        private static string Translate(string key)
        {
            // Passes a null service provider, so this only works while TranslateExtension reads
            // nothing from it.
            return (string)((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null);
        }

        private static T Resource<T>(string key)
        {
            return (T)Application.Current.Resources[key];
        }

        /// <summary>
        /// Builds the whole page in code. Row 0 holds the header with the back button layered over
        /// it, row 1 the friends or groups page, row 2 the progress banner.
        /// </summary>
        private void InitializeComponent()
        {
            InternalFriendslistPage = this;
            SetValue(Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);

            var rootGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.White,
                RowSpacing = 0d
            };
            rootGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = Resource<GridLength>("GridRowTopHeight") });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var header = new TopHeaderWithBar
            {
                MainTitle = Translate("FriendlistPageBannerTitle"),
                FirstButtonLabel = Translate("FriendPageFriendTabMenu"),
                SecondButtonLabel = Translate("FriendPageGroupTabMenu")
            };
            header.SetValue(TopHeaderWithBar.ImageSourceProperty, "networkBanner");
            header.SetBinding(TopHeaderWithBar.FirstButtonFontAttributesProperty, new Binding("FirstButtonFontAttributes"));
            header.SetBinding(TopHeaderWithBar.SecondButtonFontAttributesProperty, new Binding("SecondButtonFontAttributes"));
            header.SetValue(TopHeaderWithBar.ButtonsGridVisibleProperty, true);
            header.SetBinding(TopHeaderWithBar.ChangeTypeCommandProperty, new Binding("ChangeTypeCommand"));
            header.SetValue(TopHeaderWithBar.IsRightImageButtonVisibleProperty, true);
            header.SetValue(TopHeaderWithBar.RightImageButtonSourseProperty, "plus.svg");
            header.SetBinding(TopHeaderWithBar.TapImageButtonCommandProperty, new Binding("GoSearchCommand"));
            rootGrid.Children.Add(header);

            var backButton = new TopBackButton { AutomationId = "FriendslistPageBackButton" };
            backButton.SetBinding(TopBackButton.GoBackCommandProperty, new Binding("GoBackCommand"));
            Grid.SetRow(backButton, 0);
            Grid.SetColumn(backButton, 0);
            rootGrid.Children.Add(backButton);

            var friendsPage = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Spacing = 0d
            };
            Grid.SetRow(friendsPage, 1);
            friendsPage.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsFirstPageOpened"));

            var friendsContainer = new StackLayout
            {
                Margin = new Thickness(10d, 0d, 10d, 0d),
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0d
            };

            var friendsGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 0d
            };
            friendsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            friendsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            friendsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            friendsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var invitationsList = new ListView
            {
                AutomationId = "InvitationsList",
                VerticalOptions = LayoutOptions.FillAndExpand,
                HasUnevenRows = true,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                SeparatorVisibility = SeparatorVisibility.None,
                ItemTemplate = new DataTemplate(CreateInvitationCell)
            };
            Grid.SetRow(invitationsList, 0);
            invitationsList.SetBinding(VisualElement.HeightRequestProperty, new Binding("HeightInvitationsArea"));
            invitationsList.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsHaveInvitations"));
            invitationsList.SetBinding(ListView.ItemsSourceProperty, new Binding("RequestsIn"));
            friendsGrid.Children.Add(invitationsList);

            var invitationsSeparator = new BoxView
            {
                HeightRequest = 2d,
                Color = Resource<Color>("PrimaryGrayColor"),
                VerticalOptions = LayoutOptions.Start,
                BackgroundColor = Color.Purple,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(invitationsSeparator, 1);
            invitationsSeparator.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsHaveInvitations"));
            friendsGrid.Children.Add(invitationsSeparator);

            lstView = new ListView
            {
                AutomationId = "FriendsList",
                HasUnevenRows = true,
                SeparatorVisibility = SeparatorVisibility.None,
                ItemTemplate = new DataTemplate(CreateFriendCell)
            };
            Grid.SetRow(lstView, 2);
            lstView.SetBinding(VisualElement.HeightRequestProperty, new Binding("HeightFriendsArea"));
            lstView.SetBinding(ListView.ItemsSourceProperty, new Binding("Friends"));
            friendsGrid.Children.Add(lstView);

            AddFriendLink = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Margin = new Thickness(0d, 5d, 0d, 0d),
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Spacing = 0d
            };
            Grid.SetRow(AddFriendLink, 3);
            AddFriendLink.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("IsProgressShouldBeShown", converter: Resource<IValueConverter>("NegateBooleanConverter")));
            var addFriendTap = new TapGestureRecognizer();
            addFriendTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("GoSearchCommand"));
            AddFriendLink.GestureRecognizers.Add(addFriendTap);
            AddFriendLink.Children.Add(new Label
            {
                Text = Translate("AddMoreFriendsLabel"),
                TextColor = AccentColor,
                FontSize = 14d,
                HorizontalTextAlignment = TextAlignment.Center
            });
            AddFriendLink.Children.Add(new BoxView
            {
                HeightRequest = 1d,
                Color = AccentColor,
                VerticalOptions = LayoutOptions.FillAndExpand
            });
            friendsGrid.Children.Add(AddFriendLink);

            friendsContainer.Children.Add(friendsGrid);
            friendsPage.Children.Add(friendsContainer);
            rootGrid.Children.Add(friendsPage);

            var groupsPage = new StackLayout { Orientation = StackOrientation.Vertical };
            Grid.SetRow(groupsPage, 1);
            groupsPage.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("IsFirstPageOpened", converter: Resource<IValueConverter>("NegateBooleanConverter")));
            rootGrid.Children.Add(groupsPage);

            ProgressBlock = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.End,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.FromHex("#EBEBEB")
            };
            Grid.SetRow(ProgressBlock, 2);
            ProgressBlock.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsProgressShouldBeShown"));

            var progressGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(10d, 0d, 10d, -20d),
                RowSpacing = 0d
            };
            progressGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            progressGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            ProgressText = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Spacing = 0d
            };
            Grid.SetRow(ProgressText, 0);

            var progressTitle = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(40d, 8d, 40d, 8d)
            };
            progressTitle.Children.Add(new Label
            {
                Text = Translate("FriendProgressBannerTitle"),
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = AccentColor,
                FontSize = 14d,
                FontAttributes = FontAttributes.Bold
            });
            ProgressText.Children.Add(progressTitle);

            var progressDescription = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(15d, 0d, 15d, 8d)
            };
            progressDescription.Children.Add(new Label
            {
                Text = Translate("FriendProgressBannerDescription"),
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = 12d
            });
            ProgressText.Children.Add(progressDescription);
            progressGrid.Children.Add(ProgressText);

            ProgressCheckmark = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            Grid.SetRow(ProgressCheckmark, 0);
            var checkmark = new SvgCachedImage { HeightRequest = 50d };
            checkmark.SetValue(FFImageLoading.Forms.CachedImage.SourceProperty,
                new FFImageLoading.Forms.ImageSourceConverter().ConvertFromInvariantString("checkmark_turquoise"));
            ProgressCheckmark.Children.Add(checkmark);
            progressGrid.Children.Add(ProgressCheckmark);

            var progressBar = new ModuleProgressBar
            {
                Margin = new Thickness(0d, 0d, 0d, 0d),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End
            };
            Grid.SetRow(progressBar, 1);
            progressBar.SetBinding(ModuleProgressBar.IndexProgressProperty, new Binding("ProgressIndex"));
            progressBar.SetBinding(ModuleProgressBar.ItemsProperty, new Binding("ProgressCount"));
            progressGrid.Children.Add(progressBar);

            ProgressBlock.Children.Add(progressGrid);
            rootGrid.Children.Add(ProgressBlock);

            Content = rootGrid;
        }
    }
}
