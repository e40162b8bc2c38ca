using System.Reactive;
using ReactiveUI;

namespace QuataNia.Model
{
    /// <summary>
    /// One slide of the first calibration page. IsCurrent changes while the user swipes, so it
    /// notifies.
    /// </summary>
    public class FirstCalibrationSlide : ReactiveObject
    {
        private bool _isCurrent;

        public string Description { get; set; }

        public string ButtonTitle { get; set; }

        public string VideoUrl { get; set; }

        public ReactiveCommand<Unit, Unit> ButtonCommand { get; set; }

        public bool IsActive { get; set; }

        public bool IsCurrent
        {
            get => _isCurrent;
            set => this.RaiseAndSetIfChanged(ref _isCurrent, value);
        }
    }
}
