/*
 * Builds the friends page's whole view tree in code and binds each element by name to properties
 * and commands of the page's view model. InitializeComponent lays out a three-row grid: the header
 * and back button on top, a middle row where the friends panel and an empty groups panel swap
 * visibility on IsFirstPageOpened, and a progress banner at the bottom. The two list views build
 * their rows with CreateInvitationCell and CreateFriendCell, which both start from
 * CreatePersonRow. Cell commands bind through InternalFriendslistPage to the page's
 * BindingContext, because each cell's own context is its list item.
 */
using QuataNia.Controls;
using QuataNia.Localization;
using QuataNia.ViewModels;
using FFImageLoading.Forms;
using FFImageLoading.Svg.Forms;
using FFImageLoading.Transformations;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuataNia.Views.Friendslist
{
   
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FriendslistPage : BasePage<FriendslistPageViewModel>
    {
        /// <summary>
        /// One accent shade shared by the add-friend link, the banner title and the buttons in both
        /// row templates.
        /// </summary>
        private static readonly Color AccentColor = Color.FromHex("#049CAF");

        /// <summary>
        /// Set to this as the first step of InitializeComponent, and used as the binding source in
        /// the row templates, so cells can reach view model commands instead of their item.
        /// </summary>
        private FriendslistPage InternalFriendslistPage;
        private ListView lstView;
        private StackLayout AddFriendLink;
        private StackLayout ProgressBlock;
        private StackLayout ProgressText;
        private StackLayout ProgressCheckmark;

        public FriendslistPage()
        {
            // Builds and assigns Content; the page shows nothing without this call.
            InitializeComponent();
        }

        private static string Translate(string key)
        {
            // Runs the translation markup extension outside XAML, with no service provider, and
            // casts its result to the text for the key.
            return (string)((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null);
        }

        private static T Resource<T>(string key)
        {
            // Reads the application's resource dictionary; a missing key or a value of another
            // type makes the call throw.
            return (T)Application.Current.Resources[key];
        }

        /// <summary>
        /// Layout order inside the root grid matters only where children share a cell: the back
        /// button is added after the header, so it lies above it in row 0.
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

        /// <summary>
        /// A row of the incoming requests (the row of FriendslistPage.xaml): who asks, with decline and accept.
        /// </summary>
        private object CreateInvitationCell()
        {
            // The details column comes back through out, so the question label stacks under the
            // name.
            var row = CreatePersonRow(out var details);
            var question = new Label { TextColor = AccentColor, FontSize = 10d, LineBreakMode = LineBreakMode.NoWrap };
            // The translated text is the format string, so it needs a {0} placeholder for the
            // name.
            question.SetBinding(Label.TextProperty, new Binding("FirstAndLastName", stringFormat: Translate("FriendRequestLabel")));
            details.Children.Add(question);

            var buttons = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(0d, 0d, 5d, 0d),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Fill,
                Spacing = 0d
            };
            var decline = new SvgCachedImage { AutomationId = "DeclineRequest", HeightRequest = 25d, WidthRequest = 25d, Source = "reject_friendrequest.svg" };
            var declineTap = new TapGestureRecognizer();
            // With the page as source, the path reaches the view model's command, while the
            // parameter "." passes this row's request item.
            declineTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.DeclineRequestIn", source: InternalFriendslistPage));
            declineTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            decline.GestureRecognizers.Add(declineTap);
            buttons.Children.Add(decline);
            var accept = new RoundedButton
            {
                HeightRequest = 25d,
                Margin = new Thickness(10d, 0d, 0d, 0d),
                Padding = new Thickness(10d, 0d, 10d, 0d),
                Text = Translate("AcceptFriendButtonText"),
                FontSize = 12d,
                FontAttributes = FontAttributes.Bold,
                BackgroundColor = AccentColor,
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.Center
            };
            // Same pattern as decline: the view model's command, with the row's item as parameter.
            accept.SetBinding(Button.CommandProperty, new Binding("BindingContext.AcceptRequestIn", source: InternalFriendslistPage));
            accept.SetBinding(Button.CommandParameterProperty, new Binding("."));
            buttons.Children.Add(accept);
            // Row 1, column 2 is the Auto-width action column beside the name.
            Grid.SetRow(buttons, 1);
            Grid.SetColumn(buttons, 2);
            row.Children.Add(buttons);
            return new ViewCell { View = row };
        }

        /// <summary>
        /// A row of the friends list (the row of FriendslistPage.Friends.xaml): a friend, or a dummy row that invites
        /// to add one.
        /// </summary>
        private object CreateFriendCell()
        {
            // The friend row adds nothing under the name, so the details column is discarded.
            var row = CreatePersonRow(out _);
            var add = new RoundedButton
            {
                BackgroundColor = Color.Transparent,
                BorderColor = Resource<Color>("PrimaryGrayColor"),
                BorderWidth = 1d,
                FontAttributes = FontAttributes.Bold,
                FontSize = 12d,
                HeightRequest = 25d,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Padding = new Thickness(10d, 0d, 10d, 0d),
                Text = Translate("AddFriendButtonText"),
                TextColor = AccentColor,
                VerticalOptions = LayoutOptions.Center
            };
            // No parameter is bound, so the command does not learn which row was tapped.
            add.SetBinding(Button.CommandProperty, new Binding("BindingContext.GoSearchCommand", source: InternalFriendslistPage));
            var addColumn = new StackLayout { Margin = new Thickness(0d, 0d, 5d, 0d), VerticalOptions = LayoutOptions.Center, Children = { add } };
            // IsDummy and its negation on the two columns mean one item shows either the add
            // button or the three-dots image, never both.
            addColumn.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsDummy"));
            var more = new StackLayout
            {
                Margin = new Thickness(0d, 0d, 5d, 0d),
                VerticalOptions = LayoutOptions.Center,
                Children = { new SvgCachedImage { HeightRequest = 18d, HorizontalOptions = LayoutOptions.End, Source = "three_dots.svg" } }
            };
            more.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsDummy", converter: Resource<IValueConverter>("NegateBooleanConverter")));
            // Both columns go into the same cell, row 1, column 2, and overlap; only visibility
            // separates them.
            foreach (var column in new View[] { addColumn, more })
            {
                Grid.SetRow(column, 1);
                Grid.SetColumn(column, 2);
                row.Children.Add(column);
            }
            return new ViewCell { View = row };
        }

        /// <summary>
        /// What both rows show of a person: a separator line, the picture or the initials, and the name,
        /// whose column (details) the invitation row adds its question to.
        /// </summary>
        private static Grid CreatePersonRow(out StackLayout details)
        {
            // Each row is 1 + 65 = 66 units high: a one-unit separator row above a 65-unit content
            // row.
            var row = new Grid { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand, RowSpacing = 0d };
            // Columns: 60 units for the picture, the rest for the name, and the action column
            // sized to its content.
            row.ColumnDefinitions.Add(new ColumnDefinition { Width = 60d });
            row.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            row.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            row.RowDefinitions.Add(new RowDefinition { Height = 1d });
            row.RowDefinitions.Add(new RowDefinition { Height = 65d });

            var separator = new BoxView { HeightRequest = 1d, Color = Resource<Color>("PrimaryGrayColor") };
            Grid.SetColumnSpan(separator, 3);
            // The line is hidden when the item's IsNotShowSeparationLine is true.
            separator.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("IsNotShowSeparationLine", converter: Resource<IValueConverter>("NegateBooleanConverter")));
            row.Children.Add(separator);

            var picture = new CachedImage { HeightRequest = 50d, WidthRequest = 50d, VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.Center };
            picture.Transformations.Add(new CircleTransformation());
            picture.SetBinding(CachedImage.SourceProperty, new Binding("ProfileImage"));
            // The picture and the initials both bind their visibility to ProfileImage, each
            // through its own converter.
            picture.SetBinding(VisualElement.IsVisibleProperty, new Binding("ProfileImage", converter: Resource<IValueConverter>("EmptyStringToBoolConverter")));
            Grid.SetRow(picture, 1);
            row.Children.Add(picture);

            var initials = new CircleProfilePicture { HeightRequest = 50d };
            initials.SetBinding(CircleProfilePicture.TextProperty, new Binding("NameInitials"));
            var initialsColumn = new StackLayout { VerticalOptions = LayoutOptions.CenterAndExpand, Children = { initials } };
            initialsColumn.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("ProfileImage", converter: Resource<IValueConverter>("EmptyStringToBoolReverseConverter")));
            Grid.SetRow(initialsColumn, 1);
            row.Children.Add(initialsColumn);

            var name = new Label { FontSize = 14d, LineBreakMode = LineBreakMode.NoWrap };
            name.SetBinding(Label.TextProperty, new Binding("FirstAndLastName"));
            // Returned through out, so CreateInvitationCell can add lines below the name.
            details = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                Margin = new Thickness(5d, 0d, 0d, 0d),
                Spacing = 0d,
                Children = { name }
            };
            Grid.SetRow(details, 1);
            Grid.SetColumn(details, 1);
            row.Children.Add(details);
            // The caller still adds its own action content to column 2.
            return row;
        }
    }
}
