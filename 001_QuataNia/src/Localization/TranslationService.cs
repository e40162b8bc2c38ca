using System.Globalization;
using QuataNia.Resx;
using QuataNia.Services;

namespace QuataNia.Localization
{
    public static class TranslationService
    {
        /// <summary>
        /// The text of key in the culture the platform's ILocalize reports (the current UI culture
        /// when none is registered), falling back to English; a key with no text gives the key
        /// itself.
        /// </summary>
        public static string Translate(string key)
        {
            if (string.IsNullOrEmpty(key))
                return string.Empty;

            CultureInfo culture = PlatformServiceLocator.Get<ILocalize>()?.GetCurrentCultureInfo();
            return AppResources.ResourceManager.GetString(key, culture) ?? key;
        }
    }
}
