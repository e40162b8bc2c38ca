namespace QuataNia.ViewModel
{
    /// <summary>
    /// The day's four counts that AllKpiCard shows (its icons turn light while all are zero).
    /// </summary>
    public class AllKpiViewModel
    {
        public int UprightCount { get; set; }

        public int LeanbackCount { get; set; }

        public int StepCount { get; set; }

        public int MovementCount { get; set; }
    }
}
