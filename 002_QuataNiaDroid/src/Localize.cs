/*
 * Provides localization on Android and is registered with the Xamarin.Forms DependencyService. It
 * reads the device's default Java locale, turns a tag like en_US into en-US, and maps it to a .NET
 * CultureInfo or to a two-letter language code. If .NET does not know the full tag, culture lookup
 * falls back to the base language when that language is in the supported list, and otherwise to
 * English. SetLocale applies a chosen culture to the calling thread.
 */
using Java.Util;
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using QuataNia.Localization;

[assembly: Xamarin.Forms.Dependency(typeof(QuataNia.Droid.Localize))]
namespace QuataNia.Droid
{
    public class Localize : ILocalize
    {
        // Default language code
        private const string DefaultLangCode = "en";

        /// <summary>
        /// Lists the languages accepted as fallbacks; any other language resolves to
        /// DefaultLangCode. Because "en" is also in this list, a fallback always ends up as one of
        /// these entries.
        /// </summary>
        private string[] SupportedLangCodes = new string[] { "en", "de", "es", "fr", "it", "nl", "ru" };

        public void SetLocale(CultureInfo ci)
        {
            // Sets both the formatting culture and the resource-lookup culture, so number formats
            // and translated strings both follow ci. Only the current thread is changed.
            Thread.CurrentThread.CurrentCulture = ci;
            Thread.CurrentThread.CurrentUICulture = ci;
            Console.WriteLine("CurrentCulture set: " + ci.Name);
        }
        public CultureInfo GetCurrentCultureInfo()
        {
            string androidLocale = DefaultLangCode;

            Locale locale = Java.Util.Locale.Default;
            androidLocale = AndroidToDotnetLanguage(locale.ToString().Replace("_", "-")); // turns it into a dotnet language string, e.g "en" + "-" + "US" = "en-US"

            CultureInfo ci = null;
            try
            {
                ci = new CultureInfo(androidLocale);
            }
            catch (CultureNotFoundException notFoundException)
            {
                // Second attempt when the full tag is unknown to .NET: the tag is cut to its base
                // language, and that language is kept only if it is supported. Otherwise English
                // is used, and English is also the last resort if even this attempt throws.
                try
                {
                    string windowsLangCode = ToDotnetFallbackLanguage(new PlatformCulture(androidLocale));
                    Console.WriteLine(androidLocale + " failed, trying " + windowsLangCode + " (" + notFoundException.Message + ")");
                    ci = new CultureInfo(windowsLangCode);
                }
                catch (CultureNotFoundException final)
                {
                    Console.WriteLine(androidLocale + " couldn't be set, using 'en' (" + final.Message + ")");
                    ci = new CultureInfo(DefaultLangCode); // set a default language ( en as fallback)
                }
            }
            return ci;
        }

        public CultureInfo GetDefaultCultureInfo()
        {
            return new CultureInfo(DefaultLangCode); // set a default language ( en as fallback)
        }

        public string GetLanguageCode()
        {
            try
            {
                Locale locale = Java.Util.Locale.Default;
                string androidLocale = AndroidToDotnetLanguage(locale.ToString().Replace("_", "-")); // de-DE | fr-FR

                // Unlike GetCurrentCultureInfo, the result is always one of SupportedLangCodes. An
                // empty locale gives "en" directly, and the catch below also returns "en" on any
                // exception.
                return string.IsNullOrEmpty(androidLocale) ? DefaultLangCode : ToDotnetFallbackLanguage(new PlatformCulture(androidLocale));
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debugger.Log(0, "Android localize: Current culture not found", ex.Message);
                return DefaultLangCode;
            }
        }

        /// <summary>
        /// Identity mapping: the hyphenated Java tag is returned unchanged.
        /// </summary>
        private string AndroidToDotnetLanguage(string androidLanguage)
        {
            return androidLanguage;
        }

        private string ToDotnetFallbackLanguage(PlatformCulture platCulture)
        {
            // return base language code (2 letters) for allowed languages in the app
            var dotnetLanguage = platCulture.LanguageCode;

            // Contains uses ordinal string equality, so the language code must exactly match one
            // of the lowercase entries.
            if (SupportedLangCodes.Contains(dotnetLanguage))
            {
                return dotnetLanguage;
            }
            return DefaultLangCode;
        }
    }
}
