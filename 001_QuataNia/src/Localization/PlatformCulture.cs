namespace QuataNia.Localization
{
    /// <summary>
    /// A platform locale such as "de-DE" or "pt_BR" split into its parts.
    /// </summary>
    public class PlatformCulture
    {
        public PlatformCulture(string platformCultureString)
        {
            LanguageCode = (platformCultureString ?? string.Empty).Replace('_', '-').Split('-')[0];
        }

        /// <summary>
        /// The language part: "de" for "de-DE".
        /// </summary>
        public string LanguageCode { get; }
    }
}
