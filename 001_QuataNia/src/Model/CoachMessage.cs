namespace QuataNia.Model
{
    /// <summary>
    /// A message of the office coach.
    /// </summary>
    public class CoachMessage
    {
    }
}
