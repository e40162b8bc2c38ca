using System.Globalization;

namespace QuataNia.Localization
{
    /// <summary>
    /// The platform's language settings; the texts are looked up in GetCurrentCultureInfo().
    /// </summary>
    public interface ILocalize
    {
        CultureInfo GetCurrentCultureInfo();
    }
}
