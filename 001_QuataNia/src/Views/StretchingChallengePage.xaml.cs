/*
 * Builds the stretching challenge screen in code and hands its challenge, final-result and
 * countdown views to an ExerciseFollower with two side-tilt targets: right for positive and left
 * for negative UprightChallengePositionX. On activation the follower watches calibration, reads
 * and writes the view model's countdown and progress, and runs the finish command; its
 * subscription is disposed on deactivation.
 */
using QuataNia.Controls;
using System;
using System.Reactive.Disposables;
using QuataNia.Enums;
using QuataNia.Enums.Cards;
using QuataNia.Resx;
using QuataNia.Localization;
using QuataNia.ViewModels;
using FFImageLoading.Svg.Forms;
using FFImageLoading.Transformations;
using ReactiveUI;
using Syncfusion.XForms.Border;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuataNia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StretchingChallengePage : BasePage<StretchingChallengePageViewModel>
    {
        public StretchingChallengePage()
        {
            InitializeComponent();
            // A position of exactly zero matches neither target.
            var follower = new ExerciseFollower(this, ChallengeView, FinalView, NavBarCountdownProgressBar, FinalResultLabel,
                ExerciseFollower.SideTilt, AppResources.BackMobilisationFinishText,
                new ExerciseTarget(AppResources.BackMobilisationStretchRight, "iconfrontalrechts3.svg", card => card.UprightChallengePositionX > 0, RightFinishedIcon, RightNotFinishedIcon),
                new ExerciseTarget(AppResources.BackMobilisationStretchLeft, "iconfrontallinks3.svg", card => card.UprightChallengePositionX < 0, LeftFinishedIcon, LeftNotFinishedIcon));
            this.WhenActivated(disposables => follower.Follow(
                    this.WhenAnyValue(x => x.ViewModel.IsBackMobilisationChallengeCalibrated), () => ViewModel.Model,
                    () => ViewModel.CountdownTime, (left, share) => (ViewModel.CountdownTime, ViewModel.NavBarCountdownProgress) = (left, share),
                    () => ViewModel.BackMobilisationChallengeCommand.Execute(ChallengeCommandType.finished).Subscribe(),
                    () => ViewModel.FinishBackMobilisationChallenge())
                .DisposeWith(disposables));
        }

        /// <summary>
        /// Must run before the follower is built, since it assigns the fields passed to it;
        /// Resources is replaced before any FindResource call, so only Font is local.
        /// </summary>
        private void InitializeComponent()
        {
            var imageSourceConverter = new FFImageLoading.Forms.ImageSourceConverter();
            var grey = Color.FromHex("#4c4c4c");
            var turquoise = Color.FromHex("#049caf");

            stretchingChallenge = this;

            var font = new OnPlatform<string>
            {
                iOS = "OCRA",
                Android = "OCRA.ttf#OCRA"
            };
            Resources = new ResourceDictionary();
            Resources.Add("Font", font);
            SetValue(Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);

            var rootGrid = new Grid
            {
                BackgroundColor = Color.White,
                Padding = new Thickness(0),
                RowSpacing = 0,
                ColumnSpacing = 0,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.Fill,
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(60) },
                    new RowDefinition { Height = new GridLength(10) },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };

            // Navigation bar
            NavBar = new Grid
            {
                BackgroundColor = Color.FromHex("#313435"),
                HeightRequest = 60,
                HorizontalOptions = LayoutOptions.Fill,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(60) },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = new GridLength(60) }
                }
            };
            Grid.SetRow(NavBar, 0);

            var favoriteGrid = new Grid { Padding = new Thickness(10, 10, 10, 10) };
            Grid.SetColumn(favoriteGrid, 0);
            var favoriteTap = new TapGestureRecognizer();
            favoriteTap.SetBinding(TapGestureRecognizer.CommandProperty, "SetFavoriteCommand");
            favoriteGrid.GestureRecognizers.Add(favoriteTap);
            var favoriteIcon = new SvgCachedImage
            {
                AutomationId = "NavBarFavoriteIcon",
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 40
            };
            favoriteIcon.SetBinding(FFImageLoading.Forms.CachedImage.SourceProperty,
                new Binding("ExerciseModel.IsFavorite", converter: (IValueConverter)FindResource("IsFavoriteIconConverter")));
            favoriteGrid.Children.Add(favoriteIcon);
            NavBar.Children.Add(favoriteGrid);

            var closeGrid = new Grid { Padding = new Thickness(10, 22, 20, 10) };
            Grid.SetColumn(closeGrid, 2);
            var closeTap = new TapGestureRecognizer();
            closeTap.SetBinding(TapGestureRecognizer.CommandProperty, "CancelChallengeCommand");
            closeGrid.GestureRecognizers.Add(closeTap);
            var closeIcon = new SvgCachedImage
            {
                AutomationId = "NavBarCloseIcon",
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Start,
                Source = (ImageSource)imageSourceConverter.ConvertFromInvariantString("close.svg"),
                HeightRequest = 16
            };
            closeGrid.Children.Add(closeIcon);
            NavBar.Children.Add(closeGrid);

            var titleLabel = new Label
            {
                AutomationId = "NavBarTitleLabel",
                LineBreakMode = LineBreakMode.TailTruncation,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                VerticalTextAlignment = TextAlignment.Center,
                TextColor = Color.White
            };
            Grid.SetRow(titleLabel, 0);
            Grid.SetColumn(titleLabel, 1);
            titleLabel.FontSize = Device.GetNamedSize(NamedSize.Large, titleLabel);
            titleLabel.SetBinding(Label.TextProperty, "NavBarTitle");
            NavBar.Children.Add(titleLabel);
            rootGrid.Children.Add(NavBar);

            // Countdown progress
            NavBarCountdownProgressBar = new LinearProgress
            {
                AutomationId = "NavBarCountdownProgressBar",
                IsVisible = false,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(NavBarCountdownProgressBar, 1);
            NavBarCountdownProgressBar.SetBinding(LinearProgress.ProgressProperty, "NavBarCountdownProgress");
            NavBarCountdownProgressBar.SetValue(LinearProgress.ProgressColorProperty, "#049caf");
            NavBarCountdownProgressBar.SetValue(LinearProgress.NoProgressColorProperty, "#00FFFFFF");
            rootGrid.Children.Add(NavBarCountdownProgressBar);

            // Content
            var contentGrid = new Grid
            {
                BackgroundColor = Color.White,
                Padding = new Thickness(0),
                RowSpacing = 0,
                ColumnSpacing = 0,
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Fill,
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(70, GridUnitType.Star) },
                    new RowDefinition { Height = new GridLength(20, GridUnitType.Star) },
                    new RowDefinition { Height = new GridLength(43, GridUnitType.Star) }
                }
            };
            Grid.SetRow(contentGrid, 2);

            ChallengeView = new Grid
            {
                IsVisible = true,
                ColumnSpacing = 0,
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) }
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = new GridLength(60) }
                }
            };
            Grid.SetRow(ChallengeView, 0);

            // Calibration countdown
            CalibrationView = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                Padding = new Thickness(0),
                HorizontalOptions = LayoutOptions.Center,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(180) }
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };
            Grid.SetRow(CalibrationView, 0);
            Grid.SetColumn(CalibrationView, 0);
            Grid.SetColumnSpan(CalibrationView, 3);

            var countdownValueLabel = new Label
            {
                AutomationId = "CountdownTimeValueLabel",
                FontAttributes = FontAttributes.Bold,
                FontSize = 30,
                TextColor = (Color)FindResource("PrimaryTextColor"),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(countdownValueLabel, 0);
            Grid.SetColumn(countdownValueLabel, 0);
            countdownValueLabel.SetBinding(Label.TextProperty, new Binding("CountdownTime", stringFormat: "{0:m\\:ss}"));
            CalibrationView.Children.Add(countdownValueLabel);

            var countdownLabel = new Label
            {
                AutomationId = "CountdownTimeLabel",
                Text = Translate("СountdownСardTitle"),
                FontSize = 12,
                TextColor = grey,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(countdownLabel, 1);
            Grid.SetColumn(countdownLabel, 0);
            CalibrationView.Children.Add(countdownLabel);
            ChallengeView.Children.Add(CalibrationView);

            // Left side
            var leftGrid = new Grid
            {
                RowSpacing = 5,
                HorizontalOptions = LayoutOptions.Center,
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };
            Grid.SetColumn(leftGrid, 0);
            Grid.SetRow(leftGrid, 2);

            var leftLabel = new Label
            {
                AutomationId = "LeftSideLabel",
                Text = Translate("Left"),
                FontSize = 12,
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Start,
                FontFamily = font
            };
            Grid.SetRow(leftLabel, 0);
            leftLabel.SetBinding(Label.TextColorProperty,
                new Binding("IsCalibrationFinished", converter: (IValueConverter)FindResource("DisableColorConverter"), source: this));
            leftGrid.Children.Add(leftLabel);

            var leftIconGrid = new Grid { WidthRequest = 80, HeightRequest = 30 };
            Grid.SetRow(leftIconGrid, 1);

            LeftFinishedIcon = new SvgCachedImage
            {
                AutomationId = "LeftSideFinishedIcon",
                Source = (ImageSource)imageSourceConverter.ConvertFromInvariantString("checkmark_turquoise.svg"),
                HeightRequest = 20,
                IsVisible = false,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            leftIconGrid.Children.Add(LeftFinishedIcon);

            LeftNotFinishedIcon = new SvgCachedImage
            {
                AutomationId = "LeftSideNotFinishedIcon",
                Source = (ImageSource)imageSourceConverter.ConvertFromInvariantString("close.svg"),
                HeightRequest = 20,
                IsVisible = true,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            LeftNotFinishedIcon.Transformations.Add(new TintTransformation { EnableSolidColor = true, HexColor = "#4c4c4c" });
            leftIconGrid.Children.Add(LeftNotFinishedIcon);
            leftGrid.Children.Add(leftIconGrid);
            ChallengeView.Children.Add(leftGrid);

            // Indicator
            var indicatorGrid = new Grid
            {
                Margin = new Thickness(0, 0, 0, 0),
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetColumnSpan(indicatorGrid, 3);
            Grid.SetColumn(indicatorGrid, 0);
            Grid.SetRow(indicatorGrid, 1);

            IndicatorProgress = new OfficeExerciseIndicator
            {
                AutomationId = "IndicatorProgress",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            IndicatorProgress.SetValue(OfficeExerciseIndicator.ViewModeProperty, OfficeExerciseIndicatorMode.Stretching);
            IndicatorProgress.SetBinding(OfficeExerciseIndicator.IsPositionActiveProperty, new Binding("IsCalibrationFinished", source: this));
            IndicatorProgress.SetBinding(OfficeExerciseIndicator.PositionValueProperty, new Binding("IndicatorValue", source: this));
            indicatorGrid.Children.Add(IndicatorProgress);
            ChallengeView.Children.Add(indicatorGrid);

            // Coach icon
            var coachGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(coachGrid, 1);
            Grid.SetRow(coachGrid, 2);

            var coachIcon = new SvgCachedImage
            {
                AutomationId = "ChallengeCoachIcon",
                HeightRequest = 50,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            coachIcon.SetBinding(FFImageLoading.Forms.CachedImage.SourceProperty, new Binding("CoachIcon", source: this));
            coachGrid.Children.Add(coachIcon);
            ChallengeView.Children.Add(coachGrid);

            // Right side
            var rightGrid = new Grid
            {
                RowSpacing = 5,
                HorizontalOptions = LayoutOptions.Center,
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };
            Grid.SetColumn(rightGrid, 2);
            Grid.SetRow(rightGrid, 2);

            var rightLabel = new Label
            {
                AutomationId = "RightSideLabel",
                Text = Translate("Right"),
                FontSize = 12,
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Start,
                FontFamily = font
            };
            Grid.SetRow(rightLabel, 0);
            rightLabel.SetBinding(Label.TextColorProperty,
                new Binding("IsCalibrationFinished", converter: (IValueConverter)FindResource("DisableColorConverter"), source: this));
            rightGrid.Children.Add(rightLabel);

            var rightIconGrid = new Grid { WidthRequest = 80, HeightRequest = 30 };
            Grid.SetRow(rightIconGrid, 1);

            RightFinishedIcon = new SvgCachedImage
            {
                Source = (ImageSource)imageSourceConverter.ConvertFromInvariantString("checkmark_turquoise.svg"),
                HeightRequest = 20,
                IsVisible = false,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            rightIconGrid.Children.Add(RightFinishedIcon);

            RightNotFinishedIcon = new SvgCachedImage
            {
                Source = (ImageSource)imageSourceConverter.ConvertFromInvariantString("close.svg"),
                HeightRequest = 20,
                IsVisible = true,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            RightNotFinishedIcon.Transformations.Add(new TintTransformation { EnableSolidColor = true, HexColor = "#4c4c4c" });
            rightIconGrid.Children.Add(RightNotFinishedIcon);
            rightGrid.Children.Add(rightIconGrid);
            ChallengeView.Children.Add(rightGrid);
            contentGrid.Children.Add(ChallengeView);

            // Final result
            FinalView = new Grid
            {
                IsVisible = false,
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Fill,
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(60) },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };
            Grid.SetRow(FinalView, 0);

            var trophyIcon = new SvgCachedImage
            {
                AutomationId = "TrophyIcon",
                Source = (ImageSource)imageSourceConverter.ConvertFromInvariantString("trophy.svg"),
                HeightRequest = 150,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            Grid.SetRow(trophyIcon, 1);
            FinalView.Children.Add(trophyIcon);

            FinalResultLabel = new Label
            {
                AutomationId = "FinalResultLabel",
                Text = Translate("BackMobilisationFinishResultText"),
                LineBreakMode = LineBreakMode.WordWrap,
                FontSize = 16,
                TextColor = turquoise,
                FontFamily = font,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            Grid.SetRow(FinalResultLabel, 2);
            FinalView.Children.Add(FinalResultLabel);

            var checkMarkIcon = new SvgCachedImage
            {
                AutomationId = "CheckMarkIcon",
                Source = (ImageSource)imageSourceConverter.ConvertFromInvariantString("checkmark_turquoise.svg"),
                HeightRequest = 40,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            Grid.SetRow(checkMarkIcon, 3);
            FinalView.Children.Add(checkMarkIcon);
            contentGrid.Children.Add(FinalView);

            // Instruction box
            InstructionBox = new Grid
            {
                AutomationId = "InstructionBox",
                HeightRequest = 100,
                Padding = new Thickness(10, 0)
            };
            Grid.SetRow(InstructionBox, 1);

            var instructionBorder = new SfBorder
            {
                BorderColor = grey,
                BorderWidth = 1,
                CornerRadius = new Thickness(15)
            };

            var instructionLabel = new ExtendedLabel
            {
                AutomationId = "InstructionTextLabel",
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                Padding = new Thickness(20, 0, 20, 0),
                TextColor = (Color)FindResource("PrimaryTextColor")
            };
            instructionLabel.SetValue(ExtendedLabel.MaxLinesProperty, 3);
            instructionLabel.SetBinding(Label.TextProperty, new Binding("CoachMessage", source: this));
            instructionLabel.FontSize = Device.GetNamedSize(NamedSize.Medium, instructionLabel);
            instructionBorder.Content = instructionLabel;
            InstructionBox.Children.Add(instructionBorder);
            contentGrid.Children.Add(InstructionBox);

            // Hints
            HintsArea = new Grid
            {
                Opacity = 0,
                Padding = new Thickness(10, 20),
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };
            Grid.SetRow(HintsArea, 2);

            var hintsLabel = new Label
            {
                Text = Translate("ExerciseHintTitle"),
                AutomationId = "HintsLabel",
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.Start
            };
            hintsLabel.FontSize = Device.GetNamedSize(NamedSize.Medium, hintsLabel);
            Grid.SetRow(hintsLabel, 0);
            HintsArea.Children.Add(hintsLabel);

            var hintsList = new CollectionView();
            hintsList.SetBinding(ItemsView.ItemsSourceProperty, "HintsList");
            Grid.SetRow(hintsList, 1);
            var hintTemplateLoader = new HintsTemplateLoader();
            hintTemplateLoader.root = this;
            hintsList.ItemTemplate = new DataTemplate(hintTemplateLoader.LoadDataTemplate);
            HintsArea.Children.Add(hintsList);
            contentGrid.Children.Add(HintsArea);

            rootGrid.Children.Add(contentGrid);
            Content = rootGrid;
        }

        /// <summary>
        /// A key missing from both dictionaries throws from the application dictionary's indexer.
        /// </summary>
        private object FindResource(string key)
        {
            if (Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            return Application.Current.Resources[key];
        }

        private static string Translate(string key)
        {
            return (string)((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null);
        }
    }
}
