using System;
using System.Reactive.Disposables;
using QuataNia.Enums.Cards;
using QuataNia.Localization;
using QuataNia.Resx;
using QuataNia.ViewModels;
using ReactiveUI;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;

namespace QuataNia.Views
{
  public partial class BackwardStretchingChallengePage : BasePage<BackwardStretchingChallengePageViewModel>, IExerciseChallengePage
  {
    public static readonly BindableProperty IsCalibrationFinishedProperty =
      BindableProperty.Create(nameof(IsCalibrationFinished), typeof(bool), typeof(BackwardStretchingChallengePage), false);

    public static readonly BindableProperty IndicatorValueProperty =
      BindableProperty.Create(nameof(IndicatorValue), typeof(double), typeof(BackwardStretchingChallengePage), 0d);

    public static readonly BindableProperty CoachIconProperty =
      BindableProperty.Create(nameof(CoachIcon), typeof(ImageSource), typeof(BackwardStretchingChallengePage), null);

    public static readonly BindableProperty CoachMessageProperty =
      BindableProperty.Create(nameof(CoachMessage), typeof(string), typeof(BackwardStretchingChallengePage), null);

    public BackwardStretchingChallengePage()
    {
      InitializeComponent();
      var follower = new ExerciseFollower(this, ChallengeView, FinalView, NavBarCountdownProgressBar, FinalResultLabel,
        ExerciseFollower.BendTilt, AppResources.BackMobilisationLeanBackwardFinishText,
        new ExerciseTarget(AppResources.BackMobilisationLeanBackward, "leanback_dark.svg", card => card.UprightChallengePositionY < 0));
      this.WhenActivated(disposables => follower.Follow(
          this.WhenAnyValue(x => x.ViewModel.IsStretchingBackwardChallengeCalibrated), () => ViewModel.Model,
          () => ViewModel.CountdownTime, (left, share) => (ViewModel.CountdownTime, ViewModel.NavBarCountdownProgress) = (left, share),
          () => ViewModel.StretchingBackwardChallengeCommand.Execute(ChallengeCommandType.finished).Subscribe(),
          () => ViewModel.FinishStretchingBackwardChallenge())
        .DisposeWith(disposables));
    }

    public bool IsCalibrationFinished
    {
      get => (bool)GetValue(IsCalibrationFinishedProperty);
      set => SetValue(IsCalibrationFinishedProperty, value);
    }

    public double IndicatorValue
    {
      get => (double)GetValue(IndicatorValueProperty);
      set => SetValue(IndicatorValueProperty, value);
    }

    public ImageSource CoachIcon
    {
      get => (ImageSource)GetValue(CoachIconProperty);
      set => SetValue(CoachIconProperty, value);
    }

    public string CoachMessage
    {
      get => (string)GetValue(CoachMessageProperty);
      set => SetValue(CoachMessageProperty, value);
    }
  }
}
