/*
 * Names interval kinds by explicit integer values rather than by declaration order.
 */
namespace QuataNia.Services.Impl.Statistic
{
    public enum StatisticIntervalType
    {
        Fullweek = 7,
        EveryDay = 1,
        OneDay = 3,
        Every30Minutes = 1,
    }
}
