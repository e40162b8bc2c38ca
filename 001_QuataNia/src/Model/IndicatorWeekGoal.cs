using Realms;

namespace QuataNia.Model
{
    /// <summary>
    /// Stored in Realm and cleared with the user or program cache; no member is read yet.
    /// </summary>
    public class IndicatorWeekGoal : RealmObject
    {
    }
}
