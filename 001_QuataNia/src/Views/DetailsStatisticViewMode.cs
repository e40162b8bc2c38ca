/*
 * Selects whether detailed statistics are shown per day or per week.
 */
namespace QuataNia.Views
{
    public enum DetailsStatisticViewMode
    {
        Day,
        Week
    }
}
