/*
 * Builds in code a white card with rounded corners and a shadow, showing four KPIs in two tappable
 * sections: posture (upright and lean-back minutes) and movements (steps and movement counts).
 * Each KPI is a circular progress ring with an icon inside, a bound value label and a translated
 * caption. The rings and values bind to the inherited BindingContext, while the tap commands and
 * the text-colour triggers bind to properties of the card itself. After construction,
 * AllKpiCardCard switches all four icons between light and dark variants, depending on whether
 * every count is zero.
 */
using System;
using QuataNia.Effects;
using QuataNia.Localization;
using QuataNia.Resx;
using QuataNia.ViewModel;
using FFImageLoading.Svg.Forms;
using Syncfusion.XForms.ProgressBar;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuataNia.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AllKpiCard : ContentView
    {
        public AllKpiCard()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds the whole visual tree without XAML. The outer grid has a 20-high row 0 for the
        /// goals icon and an auto-height row 1 holding the posture section in column 0, a 1-wide
        /// separator in column 1 and the movements section in column 2. The icon fields are
        /// assigned here because AllKpiCardCard later swaps their sources.
        /// </summary>
        private void InitializeComponent()
        {
            allKpiCard = this;

            var contentPadding = new OnPlatform<Thickness>
            {
                iOS = new Thickness(0, 5, 0, 10),
                Android = new Thickness(0, 10, 0, 15)
            };
            Resources = new ResourceDictionary();
            Resources.Add("ContentPadding", contentPadding);

            var cardGrid = new Grid();
            cardGrid.SetValue(RoundCornersEffect.CornerRadiusProperty, 5);
            cardGrid.SetValue(RoundCornersEffect.ShadowRadiusProperty, (double)GetStaticResource("CardShadowRadius"));
            cardGrid.SetValue(RoundCornersEffect.ShadowOpacityProperty, 1f);
            cardGrid.SetValue(RoundCornersEffect.ShadowOffsetXProperty, 1d);
            cardGrid.SetValue(RoundCornersEffect.ShadowOffsetYProperty, 1d);
            cardGrid.BackgroundColor = Color.White;

            var contentGrid = new Grid
            {
                Padding = contentPadding,
                RowSpacing = 0,
                ColumnSpacing = 0,
                RowDefinitions =
                {
                    new RowDefinition { Height = 20 },
                    new RowDefinition { Height = GridLength.Auto }
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition(),
                    new ColumnDefinition { Width = 1 },
                    new ColumnDefinition()
                }
            };

            var goalsIcon = new SvgCachedImage
            {
                Margin = new Thickness(10, 0, 10, 0),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start,
                Source = "ic_goals.svg",
                HeightRequest = 20,
                AutomationId = "GoalsIcon"
            };
            Grid.SetColumn(goalsIcon, 0);
            contentGrid.Children.Add(goalsIcon);

            // Posture section
            var postureView = CreateSectionGrid("GoToPostureDetailsCommand", OnPostureViewTapped);
            Grid.SetColumn(postureView, 0);
            Grid.SetRow(postureView, 1);

            var postureKpis = CreateKpiGrid();

            upright_icon = CreateIcon("upright_dark.svg");
            var uprightProgress = CreateProgressBar("UprightCount", 60, upright_icon);
            postureKpis.Children.Add(uprightProgress);

            var uprightValue = CreateValueLabel("UprightCount", "{0} min");
            Grid.SetRow(uprightValue, 1);
            AddConnectedTrigger(uprightValue, true);
            postureKpis.Children.Add(uprightValue);

            var uprightCaption = CreateCaptionLabel("UprightKPI");
            Grid.SetRow(uprightCaption, 2);
            AddConnectedTrigger(uprightCaption, true);
            postureKpis.Children.Add(uprightCaption);

            leanback_icon = CreateIcon("leanback_dark.svg");
            var leanbackProgress = CreateProgressBar("LeanbackCount", 30, leanback_icon);
            Grid.SetRow(leanbackProgress, 0);
            Grid.SetColumn(leanbackProgress, 1);
            postureKpis.Children.Add(leanbackProgress);

            var leanbackValue = CreateValueLabel("LeanbackCount", "{0} min");
            Grid.SetRow(leanbackValue, 1);
            Grid.SetColumn(leanbackValue, 1);
            AddConnectedTrigger(leanbackValue, true);
            postureKpis.Children.Add(leanbackValue);

            var leanbackCaption = CreateCaptionLabel("LeanbackKPI");
            Grid.SetRow(leanbackCaption, 2);
            Grid.SetColumn(leanbackCaption, 1);
            leanbackCaption.VerticalOptions = LayoutOptions.FillAndExpand;
            AddConnectedTrigger(leanbackCaption, true);
            postureKpis.Children.Add(leanbackCaption);

            postureView.Children.Add(postureKpis);

            PostureClickEffect = CreateClickEffect();
            postureView.Children.Add(PostureClickEffect);

            contentGrid.Children.Add(postureView);

            var separator = new BoxView
            {
                BackgroundColor = Color.FromHex("#D9D9D9"),
                VerticalOptions = LayoutOptions.Fill
            };
            Grid.SetRowSpan(separator, 1);
            Grid.SetColumn(separator, 1);
            Grid.SetRow(separator, 1);
            contentGrid.Children.Add(separator);

            // Movements section
            var movementsView = CreateSectionGrid("GoToMovementsDetailsCommand", OnMovementsViewTapped);
            Grid.SetColumn(movementsView, 2);
            Grid.SetRow(movementsView, 1);

            var movementsKpis = CreateKpiGrid();

            steps_icon = CreateIcon("steps_dark.svg");
            var stepsProgress = CreateProgressBar("StepCount", 1800, steps_icon);
            Grid.SetRow(stepsProgress, 0);
            Grid.SetColumn(stepsProgress, 0);
            movementsKpis.Children.Add(stepsProgress);

            var stepsValue = CreateValueLabel("StepCount", null);
            Grid.SetRow(stepsValue, 1);
            Grid.SetColumn(stepsValue, 0);
            AddConnectedTrigger(stepsValue, false);
            movementsKpis.Children.Add(stepsValue);

            var stepsCaption = CreateCaptionLabel("StepsDetailsHeader");
            Grid.SetRow(stepsCaption, 2);
            Grid.SetColumn(stepsCaption, 0);
            AddConnectedTrigger(stepsCaption, false);
            movementsKpis.Children.Add(stepsCaption);

            movements_icon = CreateIcon("movements_dark.svg");
            var movementsProgress = CreateProgressBar("MovementCount", 1500, movements_icon);
            Grid.SetRow(movementsProgress, 0);
            Grid.SetColumn(movementsProgress, 1);
            movementsKpis.Children.Add(movementsProgress);

            var movementsValue = CreateValueLabel("MovementCount", null);
            Grid.SetRow(movementsValue, 1);
            Grid.SetColumn(movementsValue, 1);
            AddConnectedTrigger(movementsValue, false);
            movementsKpis.Children.Add(movementsValue);

            var movementsCaption = CreateCaptionLabel("PositionsDetailsHeader");
            Grid.SetRow(movementsCaption, 2);
            Grid.SetColumn(movementsCaption, 1);
            AddConnectedTrigger(movementsCaption, false);
            movementsKpis.Children.Add(movementsCaption);

            movementsView.Children.Add(movementsKpis);

            MovementsClickEffect = CreateClickEffect();
            movementsView.Children.Add(MovementsClickEffect);

            contentGrid.Children.Add(movementsView);

            cardGrid.Children.Add(contentGrid);
            Content = cardGrid;
        }

        private Grid CreateSectionGrid(string commandPath, EventHandler tappedHandler)
        {
            var section = new Grid
            {
                RowSpacing = 0,
                RowDefinitions = { new RowDefinition { Height = GridLength.Auto } }
            };

            var commandRecognizer = new TapGestureRecognizer();
            // The command is looked up on the card itself by property name, not on the
            // BindingContext, so the card must expose GoToPostureDetailsCommand or
            // GoToMovementsDetailsCommand.
            commandRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(commandPath, source: this));
            section.GestureRecognizers.Add(commandRecognizer);

            // A second recognizer on the same section runs the code-behind handler that changes
            // the highlight overlay's opacity.
            var tapRecognizer = new TapGestureRecognizer();
            tapRecognizer.Tapped += tappedHandler;
            section.GestureRecognizers.Add(tapRecognizer);

            return section;
        }

        private static Grid CreateKpiGrid()
        {
            var grid = new Grid
            {
                RowSpacing = 0,
                InputTransparent = true,
                RowDefinitions =
                {
                    new RowDefinition { Height = 70 },
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = new GridLength(1.5, GridUnitType.Star) }
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition(),
                    new ColumnDefinition()
                }
            };
            // Places the KPI grid in the section's single auto row. The click overlay spans both
            // rows on top of it.
            Grid.SetRow(grid, 0);
            return grid;
        }

        private static SvgCachedImage CreateIcon(string source)
        {
            return new SvgCachedImage
            {
                Source = source,
                HeightRequest = 25,
                WidthRequest = 25
            };
        }

        private static SfCircularProgressBar CreateProgressBar(string progressPath, double maximum, View content)
        {
            var progressBar = new SfCircularProgressBar();
            // No source is given, so Progress follows whatever BindingContext the card inherits.
            progressBar.SetBinding(ProgressBarBase.ProgressProperty, new Binding(progressPath));
            progressBar.SetValue(ProgressBarBase.TrackColorProperty, Color.FromHex("#1A313435"));
            progressBar.SetValue(ProgressBarBase.ProgressColorProperty, Color.FromHex("#313435"));
            // Sets the value at which the ring is full. For example, an UprightCount of 30 against
            // a maximum of 60 fills half the ring.
            progressBar.SetValue(ProgressBarBase.MaximumProperty, maximum);
            progressBar.SetValue(SfCircularProgressBar.ContentProperty, content);
            return progressBar;
        }

        private static Label CreateValueLabel(string path, string stringFormat)
        {
            var label = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                FontAttributes = FontAttributes.Bold,
                TextColor = Color.FromHex("#D9D9D9")
            };
            // With a null format the raw value is shown. With "{0} min", a value of 45 displays as
            // "45 min".
            label.SetBinding(Label.TextProperty, new Binding(path, stringFormat: stringFormat));
            return label;
        }

        private static Label CreateCaptionLabel(string textKey)
        {
            // The caption is translated once, when the label is created, and stored as a plain
            // string rather than a binding.
            return new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                Text = (string)((IMarkupExtension)new TranslateExtension { Text = textKey }).ProvideValue(null),
                TextColor = Color.FromHex("#D9D9D9"),
                FontSize = 10
            };
        }

        private void AddConnectedTrigger(Label label, bool requireCalibrated)
        {
            // Labels start in the grey #D9D9D9 and switch to PrimaryTextColor only while every
            // condition holds. The condition is IsClipConnected being true, and for posture labels
            // also IsCalibrationRequired being false.
            var trigger = new MultiTrigger(typeof(Label));
            trigger.Conditions.Add(new BindingCondition
            {
                Binding = new Binding("IsClipConnected", source: this),
                Value = "True"
            });
            if (requireCalibrated)
            {
                trigger.Conditions.Add(new BindingCondition
                {
                    Binding = new Binding("IsCalibrationRequired", source: this),
                    Value = "False"
                });
            }
            // The colour is resolved once, at construction. If the key is found in neither
            // dictionary, the setter's value is null.
            trigger.Setters.Add(new Setter
            {
                Property = Label.TextColorProperty,
                Value = GetStaticResource("PrimaryTextColor")
            });
            label.Triggers.Add(trigger);
        }

        private static BoxView CreateClickEffect()
        {
            var clickEffect = new BoxView
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.Fill,
                BackgroundColor = Color.FromHex("#049CAF"),
                Opacity = 0.12,
                IsVisible = false,
                InputTransparent = true
            };
            // Spans the KPI row and the next row of the section grid, so the overlay covers the
            // tappable area.
            Grid.SetRowSpan(clickEffect, 2);
            Grid.SetColumnSpan(clickEffect, 1);
            return clickEffect;
        }

        /// <summary>
        /// Looks in the card's own dictionary first, which holds only ContentPadding, then in the
        /// application's resources. Returns null when neither has the key.
        /// </summary>
        private object GetStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }

        private void OnPostureViewTapped(object sender, EventArgs e)
        {
            PostureClickEffect.Opacity = 1;
        }

        private void OnPostureViewReleased(object sender, EventArgs e)
        {
            PostureClickEffect.Opacity = 0;
        }

        private void OnMovementsViewTapped(object sender, EventArgs e)
        {
            MovementsClickEffect.Opacity = 1;
        }

        private void OnMovementsViewReleased(object sender, EventArgs e)
        {
            MovementsClickEffect.Opacity = 0;
        }

        public void AllKpiCardCard(AllKpiViewModel sitting)
        {
            // If sitting is null, the ?. comparison yields false, so the dark icons are used. The
            // light icons appear only when all four counts are exactly zero.
            if (sitting?.UprightCount == 0
                && sitting.LeanbackCount == 0
                && sitting.StepCount == 0
                && sitting.MovementCount == 0)
            {
                upright_icon.Source = "upright_light.svg";
                leanback_icon.Source = "leanback_light.svg";
                steps_icon.Source = "steps_light.svg";
                movements_icon.Source = "movements_light.svg";
            }
            else
            {
                upright_icon.Source = "upright_dark.svg";
                leanback_icon.Source = "leanback_dark.svg";
                steps_icon.Source = "steps_dark.svg";
                movements_icon.Source = "movements_dark.svg";
            }
        }
    }
}
