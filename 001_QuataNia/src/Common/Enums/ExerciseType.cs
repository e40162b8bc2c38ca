/*
 * String values for the two exercise kinds: timed holds and repetitions.
 */
namespace QuataNia.Common.Enums
{
    public class ExerciseType
    {
        public const string Time = "hold";
        public const string Iteration = "repeat";
    }
}
