using System.Globalization;

namespace QuataNia.Localization
{
    /// <summary>
    /// The platform's language settings; the texts are looked up in GetCurrentCultureInfo().
    /// </summary>
    public interface ILocalize
    {
        void SetLocale(CultureInfo ci);

        CultureInfo GetCurrentCultureInfo();

        CultureInfo GetDefaultCultureInfo();

        /// <summary>
        /// Two-letter code of a language the app supports.
        /// </summary>
        string GetLanguageCode();
    }
}
