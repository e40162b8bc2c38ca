/*
 * Builds a lean-forward exercise page in code and hands its parts to an ExerciseFollower while the
 * page is active. The follower is fed the view model's calibration flag, model, countdown getter
 * and setter, and two completion actions.
 */
using QuataNia.Controls;
using System;
using QuataNia.Enums;
using QuataNia.Enums.Cards;
using QuataNia.Resx;
using QuataNia.Localization;
using QuataNia.ViewModels;
using FFImageLoading.Svg.Forms;
using FFImageLoading.Transformations;
using ReactiveUI;
using ReactiveUI.XamForms;
using Syncfusion.XForms.Border;
using System.Reactive.Disposables;
using Xamarin.Forms;

namespace QuataNia.Views
{
    public partial class LeaningForwardChallengePage : BasePage<LeaningForwardChallengePageViewModel>
    {
        public LeaningForwardChallengePage()
        {
            InitializeComponent();
            // Must run after InitializeComponent, because it takes the views that method creates.
            // The target's predicate treats a card as done once UprightChallengePositionY is above
            // zero.
            var follower = new ExerciseFollower(this, ChallengeView, FinalView, NavBarCountdownProgressBar, FinalResultLabel,
                ExerciseFollower.BendTilt, AppResources.BackMobilisationLeanForwardFinishText,
                new ExerciseTarget(AppResources.BackMobilisationLeanForward, "movements_dark.svg", card => card.UprightChallengePositionY > 0, RightFinishedIcon, RightNotFinishedIcon));
            // The countdown setter writes the remaining time and progress share together as one
            // tuple. DisposeWith ends the subscription when the page deactivates.
            this.WhenActivated(disposables => follower.Follow(
                    this.WhenAnyValue(x => x.ViewModel.IsBackMobilisationChallengeCalibrated), () => ViewModel.Model,
                    () => ViewModel.CountdownTime, (left, share) => (ViewModel.CountdownTime, ViewModel.NavBarCountdownProgress) = (left, share),
                    () => ViewModel.BackMobilisationChallengeCommand.Execute(ChallengeCommandType.finished).Subscribe(),
                    () => ViewModel.FinishBackMobilisationChallenge())
                .DisposeWith(disposables));
        }

        /// <summary>
        /// Starts with ChallengeView shown, FinalView hidden and HintsArea at zero opacity.
        /// </summary>
        private void InitializeComponent()
        {
            var font = new OnPlatform<string>
            {
                iOS = "OCRA",
                Android = "OCRA.ttf#OCRA"
            };

            leaningForwardChallenge = this;
            Resources = new ResourceDictionary { { "Font", font } };
            SetValue(Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);

            var rootGrid = new Grid
            {
                BackgroundColor = Color.White,
                Padding = new Thickness(0),
                RowSpacing = 0,
                ColumnSpacing = 0,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.Fill
            };
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = 60 });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = 10 });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            // Navigation bar
            NavBar = new Grid
            {
                BackgroundColor = Color.FromRgb(49, 52, 53),
                HeightRequest = 60,
                HorizontalOptions = LayoutOptions.Fill
            };
            Grid.SetRow(NavBar, 0);
            NavBar.ColumnDefinitions.Add(new ColumnDefinition { Width = 60 });
            NavBar.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            NavBar.ColumnDefinitions.Add(new ColumnDefinition { Width = 60 });

            var favoriteButton = new Grid { Padding = new Thickness(10, 10, 10, 10) };
            Grid.SetColumn(favoriteButton, 0);
            var favoriteTap = new TapGestureRecognizer();
            favoriteTap.SetBinding(TapGestureRecognizer.CommandProperty, "SetFavoriteCommand");
            favoriteButton.GestureRecognizers.Add(favoriteTap);
            var favoriteIcon = new SvgCachedImage
            {
                AutomationId = "NavBarFavoriteIcon",
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            favoriteIcon.SetBinding(FFImageLoading.Forms.CachedImage.SourceProperty,
                new Binding("ExerciseModel.IsFavorite",
                    converter: (IValueConverter)Application.Current.Resources["IsFavoriteIconConverter"]));
            favoriteIcon.HeightRequest = 40;
            favoriteButton.Children.Add(favoriteIcon);
            NavBar.Children.Add(favoriteButton);

            var closeButton = new Grid { Padding = new Thickness(10, 22, 20, 10) };
            Grid.SetColumn(closeButton, 2);
            var closeTap = new TapGestureRecognizer();
            closeTap.SetBinding(TapGestureRecognizer.CommandProperty, "CancelChallengeCommand");
            closeButton.GestureRecognizers.Add(closeTap);
            var closeIcon = new SvgCachedImage
            {
                AutomationId = "NavBarCloseIcon",
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Start,
                Source = "close.svg",
                HeightRequest = 16
            };
            closeButton.Children.Add(closeIcon);
            NavBar.Children.Add(closeButton);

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

            NavBarCountdownProgressBar = new LinearProgress
            {
                AutomationId = "NavBarCountdownProgressBar",
                IsVisible = false
            };
            Grid.SetRow(NavBarCountdownProgressBar, 1);
            NavBarCountdownProgressBar.SetBinding(LinearProgress.ProgressProperty, "NavBarCountdownProgress");
            NavBarCountdownProgressBar.SetValue(LinearProgress.ProgressColorProperty, "#049caf");
            NavBarCountdownProgressBar.SetValue(LinearProgress.NoProgressColorProperty, "#00FFFFFF");
            NavBarCountdownProgressBar.HorizontalOptions = LayoutOptions.FillAndExpand;
            rootGrid.Children.Add(NavBarCountdownProgressBar);

            // Content
            var contentGrid = new Grid
            {
                BackgroundColor = Color.White,
                Padding = new Thickness(0),
                RowSpacing = 0,
                ColumnSpacing = 0,
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Fill
            };
            Grid.SetRow(contentGrid, 2);
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(70, GridUnitType.Star) });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20, GridUnitType.Star) });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(43, GridUnitType.Star) });

            ChallengeView = new Grid
            {
                IsVisible = true,
                ColumnSpacing = 0,
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(ChallengeView, 0);
            ChallengeView.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
            ChallengeView.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            ChallengeView.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
            ChallengeView.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            ChallengeView.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            ChallengeView.RowDefinitions.Add(new RowDefinition { Height = 60 });

            CalibrationView = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                Padding = new Thickness(0),
                HorizontalOptions = LayoutOptions.Center
            };
            Grid.SetRow(CalibrationView, 0);
            Grid.SetColumn(CalibrationView, 0);
            Grid.SetColumnSpan(CalibrationView, 3);
            CalibrationView.ColumnDefinitions.Add(new ColumnDefinition { Width = 180 });
            CalibrationView.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            CalibrationView.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var countdownValueLabel = new Label { AutomationId = "CountdownTimeValueLabel" };
            Grid.SetRow(countdownValueLabel, 0);
            Grid.SetColumn(countdownValueLabel, 0);
            countdownValueLabel.SetBinding(Label.TextProperty, new Binding("CountdownTime", stringFormat: "{0:m\\:ss}"));
            countdownValueLabel.FontAttributes = FontAttributes.Bold;
            countdownValueLabel.FontSize = 30;
            countdownValueLabel.TextColor = (Color)Application.Current.Resources["PrimaryTextColor"];
            countdownValueLabel.HorizontalOptions = LayoutOptions.Center;
            countdownValueLabel.VerticalOptions = LayoutOptions.Center;
            CalibrationView.Children.Add(countdownValueLabel);

            var countdownLabel = new Label
            {
                AutomationId = "CountdownTimeLabel",
                Text = (string)new TranslateExtension { Text = "СountdownСardTitle" }.ProvideValue(null)
            };
            Grid.SetRow(countdownLabel, 1);
            Grid.SetColumn(countdownLabel, 0);
            countdownLabel.FontSize = 12;
            countdownLabel.TextColor = Color.FromRgb(76, 76, 76);
            countdownLabel.HorizontalOptions = LayoutOptions.Center;
            countdownLabel.VerticalOptions = LayoutOptions.Center;
            CalibrationView.Children.Add(countdownLabel);
            ChallengeView.Children.Add(CalibrationView);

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
            IndicatorProgress.SetValue(OfficeExerciseIndicator.ViewModeProperty, OfficeExerciseIndicatorMode.LowerBackFlexion);
            IndicatorProgress.TranslationX = -50;
            IndicatorProgress.SetBinding(OfficeExerciseIndicator.IsPositionActiveProperty,
                new Binding("IsCalibrationFinished", source: this));
            IndicatorProgress.SetBinding(OfficeExerciseIndicator.PositionValueProperty,
                new Binding("IndicatorValue", source: this));
            indicatorGrid.Children.Add(IndicatorProgress);
            ChallengeView.Children.Add(indicatorGrid);

            var coachIconGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(coachIconGrid, 1);
            Grid.SetRow(coachIconGrid, 2);
            var coachIcon = new SvgCachedImage { AutomationId = "ChallengeCoachIcon" };
            coachIcon.SetBinding(FFImageLoading.Forms.CachedImage.SourceProperty, new Binding("CoachIcon", source: this));
            coachIcon.HeightRequest = 50;
            coachIcon.VerticalOptions = LayoutOptions.Center;
            coachIcon.HorizontalOptions = LayoutOptions.Center;
            coachIconGrid.Children.Add(coachIcon);
            ChallengeView.Children.Add(coachIconGrid);

            var calibrationStateGrid = new Grid
            {
                RowSpacing = 5,
                HorizontalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(calibrationStateGrid, 2);
            Grid.SetRow(calibrationStateGrid, 2);
            calibrationStateGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            calibrationStateGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var bentForwardLabel = new Label { AutomationId = "BentForwardLabel" };
            Grid.SetRow(bentForwardLabel, 0);
            bentForwardLabel.Text = (string)new TranslateExtension { Text = "BentForward" }.ProvideValue(null);
            bentForwardLabel.FontSize = 12;
            bentForwardLabel.HorizontalTextAlignment = TextAlignment.Center;
            bentForwardLabel.SetBinding(Label.TextColorProperty,
                new Binding("IsCalibrationFinished",
                    converter: (IValueConverter)Application.Current.Resources["DisableColorConverter"],
                    source: this));
            bentForwardLabel.HorizontalOptions = LayoutOptions.Center;
            bentForwardLabel.VerticalOptions = LayoutOptions.Start;
            bentForwardLabel.FontFamily = font;
            calibrationStateGrid.Children.Add(bentForwardLabel);

            var calibrationIconGrid = new Grid
            {
                WidthRequest = 80,
                HeightRequest = 30
            };
            Grid.SetRow(calibrationIconGrid, 1);

            RightFinishedIcon = new SvgCachedImage
            {
                AutomationId = "RightSideFinishedIcon",
                Source = "checkmark_turquoise.svg",
                HeightRequest = 20,
                IsVisible = false,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            calibrationIconGrid.Children.Add(RightFinishedIcon);

            RightNotFinishedIcon = new SvgCachedImage
            {
                AutomationId = "RightSideFinishedIcon",
                Source = "close.svg",
                HeightRequest = 20,
                IsVisible = true,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            RightNotFinishedIcon.Transformations.Add(new TintTransformation
            {
                EnableSolidColor = true,
                HexColor = "#4c4c4c"
            });
            calibrationIconGrid.Children.Add(RightNotFinishedIcon);
            calibrationStateGrid.Children.Add(calibrationIconGrid);
            ChallengeView.Children.Add(calibrationStateGrid);
            contentGrid.Children.Add(ChallengeView);

            // Final view
            FinalView = new Grid
            {
                IsVisible = false,
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Fill
            };
            Grid.SetRow(FinalView, 0);
            FinalView.RowDefinitions.Add(new RowDefinition { Height = 60 });
            FinalView.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            FinalView.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            FinalView.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var trophyIcon = new SvgCachedImage
            {
                AutomationId = "TrophyIcon",
                Source = "trophy.svg",
                HeightRequest = 150,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            Grid.SetRow(trophyIcon, 1);
            FinalView.Children.Add(trophyIcon);

            FinalResultLabel = new Label
            {
                AutomationId = "FinalResultLabel",
                Text = (string)new TranslateExtension { Text = "BackMobilisationFinishResultText" }.ProvideValue(null),
                LineBreakMode = LineBreakMode.WordWrap
            };
            Grid.SetRow(FinalResultLabel, 2);
            FinalResultLabel.FontSize = 16;
            FinalResultLabel.TextColor = Color.FromRgb(4, 156, 175);
            FinalResultLabel.FontFamily = font;
            FinalResultLabel.VerticalOptions = LayoutOptions.Center;
            FinalResultLabel.HorizontalOptions = LayoutOptions.Center;
            FinalView.Children.Add(FinalResultLabel);

            var checkMarkIcon = new SvgCachedImage
            {
                AutomationId = "CheckMarkIcon",
                Source = "checkmark_turquoise.svg",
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
                BorderColor = Color.FromRgb(76, 76, 76),
                BorderWidth = 1,
                CornerRadius = new Thickness(15)
            };

            var instructionLabel = new ExtendedLabel();
            instructionLabel.SetValue(ExtendedLabel.MaxLinesProperty, 3);
            instructionLabel.AutomationId = "InstructionTextLabel";
            instructionLabel.HorizontalTextAlignment = TextAlignment.Center;
            instructionLabel.VerticalTextAlignment = TextAlignment.Center;
            instructionLabel.Padding = new Thickness(20, 0, 20, 0);
            instructionLabel.SetBinding(Label.TextProperty, new Binding("CoachMessage", source: this));
            instructionLabel.TextColor = (Color)Application.Current.Resources["PrimaryTextColor"];
            instructionLabel.FontSize = Device.GetNamedSize(NamedSize.Medium, instructionLabel);
            instructionBorder.Content = instructionLabel;
            InstructionBox.Children.Add(instructionBorder);
            contentGrid.Children.Add(InstructionBox);

            // Hints
            HintsArea = new Grid
            {
                Opacity = 0,
                Padding = new Thickness(10, 20)
            };
            Grid.SetRow(HintsArea, 2);
            HintsArea.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            HintsArea.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var hintsTitleLabel = new Label
            {
                Text = (string)new TranslateExtension { Text = "ExerciseHintTitle" }.ProvideValue(null),
                AutomationId = "HintsLabel",
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.Start
            };
            hintsTitleLabel.FontSize = Device.GetNamedSize(NamedSize.Medium, hintsTitleLabel);
            Grid.SetRow(hintsTitleLabel, 0);
            HintsArea.Children.Add(hintsTitleLabel);

            var hintsList = new CollectionView();
            hintsList.SetBinding(ItemsView.ItemsSourceProperty, "HintsList");
            Grid.SetRow(hintsList, 1);
            var hintTemplate = new DataTemplate();
            var hintTemplateLoader = new HintsTemplateLoader
            {
                parentValues = new object[] { hintTemplate, hintsList, HintsArea, contentGrid, rootGrid, this },
                root = this
            };
            ((Xamarin.Forms.Internals.IDataTemplate)hintTemplate).LoadTemplate = hintTemplateLoader.LoadDataTemplate;
            hintsList.ItemTemplate = hintTemplate;
            HintsArea.Children.Add(hintsList);
            contentGrid.Children.Add(HintsArea);
            rootGrid.Children.Add(contentGrid);

            Content = rootGrid;
        }
    }
}
