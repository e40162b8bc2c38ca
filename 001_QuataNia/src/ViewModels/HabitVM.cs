namespace QuataNia.ViewModels
{
    /// <summary>
    /// A tile of the exercises tab: an exercise (ExerciseId set) or a category of compensatory
    /// exercises (ExerciseId null, ExercisePool names the category).
    /// </summary>
    public class HabitVM
    {
        public string Name { get; set; }

        public string Thumbnail { get; set; }

        public string ExerciseId { get; set; }

        public int ExerciseType { get; set; }

        public int ExercisePool { get; set; }
    }
}
