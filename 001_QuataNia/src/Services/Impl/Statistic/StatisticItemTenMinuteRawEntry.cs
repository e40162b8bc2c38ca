using Realms;

namespace QuataNia.Services.Impl.Statistic
{
    /// <summary>
    /// Raw ten-minute statistic data kept in Realm; cleared by the schema 21 migration and with the
    /// user cache. No member is read yet.
    /// </summary>
    public class StatisticItemTenMinuteRawEntry : RealmObject
    {
    }
}
