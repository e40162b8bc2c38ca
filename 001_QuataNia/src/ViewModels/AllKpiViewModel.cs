using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace QuataNia.ViewModel
{
    /// <summary>
    /// The four counts of the KPI card (AllKpiCard's binding context), as the clip's counters card reports them.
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
