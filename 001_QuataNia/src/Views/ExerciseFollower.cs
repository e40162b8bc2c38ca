using System;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using QuataNia.Model;
using QuataNia.Resx;
using Xamarin.Forms;

namespace QuataNia.Views
{
    /// <summary>
    /// The page properties a sensor exercise page binds with itself as the source.
    /// </summary>
    public interface IExerciseChallengePage
    {
        bool IsCalibrationFinished { get; set; }

        double IndicatorValue { get; set; }

        ImageSource CoachIcon { get; set; }

        string CoachMessage { get; set; }
    }

    /// <summary>
    /// One position of an exercise: the coach's instruction, its icon, whether the clip's card reports it, and
    /// the icons that mark it done (if the page has them).
    /// </summary>
    public class ExerciseTarget
    {
        public ExerciseTarget(string instruction, string icon, Func<OfficeCoachCard, bool> isReached,
            View doneIcon = null, View notDoneIcon = null)
        {
            Instruction = instruction;
            Icon = icon;
            IsReached = isReached;
            DoneIcon = doneIcon;
            NotDoneIcon = notDoneIcon;
        }

        public string Instruction { get; }
        public string Icon { get; }
        public Func<OfficeCoachCard, bool> IsReached { get; }
        public View DoneIcon { get; }
        public View NotDoneIcon { get; }
        public bool IsDone { get; set; }

        /// <summary>The card's TimeInPosition just before the position was reached; null while it is not held.</summary>
        public int? HeldSince { get; set; }
    }

    /// <summary>
    /// Drives a sensor exercise page by the clip: once its view model has calibrated the clip, the page follows
    /// the exercise card the clip updates once a second (the indicator moves with the tilt, the coach names the
    /// next position or asks to hold it), marks a position done once it is held HoldSeconds, counts the
    /// exercise time down and shows the result when every position is done or the time is up. Tapping the
    /// result leaves the page.
    /// </summary>
    public class ExerciseFollower
    {
        /// <summary>Seconds a position is held before it counts (the hints: "hold the position for 2 seconds").</summary>
        public const int HoldSeconds = 2;

        /// <summary>The tilts (degrees) from which the clip reports a side stretch and a forward or backward bend.</summary>
        public const double SideTilt = 20, BendTilt = 30;

        private readonly IExerciseChallengePage _page;
        private readonly View _challengeView;
        private readonly View _finalView;
        private readonly View _progressBar;
        private readonly Label _resultLabel;
        private readonly double _targetTilt;
        private readonly string _finishText;
        private readonly ExerciseTarget[] _targets;
        private Action _leave;
        private bool _isRunning;

        /// <param name="targetTilt">The tilt (degrees) from which the clip reports the position: the indicator's target zone.</param>
        public ExerciseFollower(IExerciseChallengePage page, View challengeView, View finalView, View progressBar,
            Label resultLabel, double targetTilt, string finishText, params ExerciseTarget[] targets)
        {
            _page = page;
            _challengeView = challengeView;
            _finalView = finalView;
            _progressBar = progressBar;
            _resultLabel = resultLabel;
            _targetTilt = targetTilt;
            _finishText = finishText.Replace("{firstname}", string.Empty).Trim();
            _targets = targets;
            _finalView.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => _leave?.Invoke()) });
        }

        /// <summary>
        /// Follows one run of the exercise until disposed.
        /// </summary>
        /// <param name="whenCalibrated">the view model's calibrated flag</param>
        /// <param name="card">the view model's exercise card</param>
        /// <param name="countdown">the view model's exercise time, read when calibrated and written as it runs down with the share left</param>
        /// <param name="finished">tells the view model the exercise is finished (it stops the position stream)</param>
        /// <param name="leave">leaves the page from the result</param>
        public IDisposable Follow(IObservable<bool> whenCalibrated, Func<OfficeCoachCard> card, Func<TimeSpan> countdown,
            Action<TimeSpan, float> showCountdown, Action finished, Action leave)
        {
            _leave = leave;
            Show(AppResources.CoachBackMobilisationCalibrationText, "upright_dark.svg");
            var run = new CompositeDisposable();
            whenCalibrated.Where(calibrated => calibrated).Take(1)
                .Subscribe(_ => Device.BeginInvokeOnMainThread(() =>
                {
                    if (!run.IsDisposed)
                        Start(run, card(), countdown, showCountdown, finished);
                }))
                .DisposeWith(run);
            Disposable.Create(() => _isRunning = false).DisposeWith(run);
            return run;
        }

        private void Start(CompositeDisposable run, OfficeCoachCard card, Func<TimeSpan> countdown, Action<TimeSpan, float> showCountdown, Action finished)
        {
            _isRunning = true;
            _page.IsCalibrationFinished = true;
            _progressBar.IsVisible = true;
            Show(_targets[0].Instruction, _targets[0].Icon);
            if (card != null)
            {
                // The card keeps the last run's values until the view model starts the stream, which resets it: only
                // changes count. The clip's notification sets several properties in turn: it is read once they are set.
                Observable.FromEventPattern(card, nameof(card.PropertyChanged))
                    .Throttle(TimeSpan.FromMilliseconds(100))
                    .Subscribe(_ => Device.BeginInvokeOnMainThread(() => OnPosition(card, finished)))
                    .DisposeWith(run);
            }

            // The view model sets the exercise time just after the calibrated flag: it is read on the first tick.
            var total = TimeSpan.Zero;
            var left = TimeSpan.Zero;
            Device.StartTimer(TimeSpan.FromSeconds(1), () =>
            {
                if (!_isRunning)
                    return false;
                if (total == TimeSpan.Zero)
                    left = total = countdown();
                left = left > TimeSpan.FromSeconds(1) ? left - TimeSpan.FromSeconds(1) : TimeSpan.Zero;
                showCountdown(left, total > TimeSpan.Zero ? (float)(left.TotalSeconds / total.TotalSeconds) : 0);
                if (left == TimeSpan.Zero)
                    Finish(finished);
                return _isRunning;
            });
        }

        private void OnPosition(OfficeCoachCard card, Action finished)
        {
            if (!_isRunning || card == null)
                return;
            _page.IndicatorValue = Math.Clamp(card.CurrentValue * Controls.OfficeExerciseIndicator.TargetFrom / _targetTilt, 0, 100);
            foreach (var target in _targets.Where(t => !t.IsDone))
            {
                if (!card.IsInPostion || !target.IsReached(card))
                {
                    target.HeldSince = null;
                    continue;
                }

                target.HeldSince ??= card.TimeInPosition - 1;
                if (card.TimeInPosition - target.HeldSince >= HoldSeconds)
                {
                    target.IsDone = true;
                    if (target.DoneIcon != null)
                        target.DoneIcon.IsVisible = true;
                    if (target.NotDoneIcon != null)
                        target.NotDoneIcon.IsVisible = false;
                }
            }

            if (_targets.All(t => t.IsDone))
            {
                Finish(finished);
                return;
            }

            var held = _targets.FirstOrDefault(t => !t.IsDone && t.HeldSince != null);
            var next = held ?? _targets.First(t => !t.IsDone);
            Show(held != null ? AppResources.BackMobilisationHoldPosition : next.Instruction, next.Icon);
        }

        private void Finish(Action finished)
        {
            if (!_isRunning)
                return;
            _isRunning = false;
            _challengeView.IsVisible = false;
            _progressBar.IsVisible = false;
            _resultLabel.Text = _resultLabel.Text?.Replace("{kpimovementstrechingcounterbackward}", _targets.Count(t => t.IsDone).ToString());
            _finalView.IsVisible = true;
            Show(_finishText, "checkmark_turquoise.svg");
            finished();
        }

        private void Show(string message, string icon)
        {
            _page.CoachMessage = message;
            _page.CoachIcon = icon;
        }
    }
}
