using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace QuataNia.ViewModel
{
    /// <summary>
    /// The day's four counts that AllKpiCard shows (its binding context; its icons turn light while all are zero),
    /// as the clip's counters card reports them; reactive, so the card follows them.
    /// </summary>
    public class AllKpiViewModel : ReactiveObject
    {
        [Reactive]
        public int UprightCount { get; set; }

        [Reactive]
        public int LeanbackCount { get; set; }

        [Reactive]
        public int StepCount { get; set; }

        [Reactive]
        public int MovementCount { get; set; }
    }
}
