/*
 * Checks translation through the XAML TranslateExtension and through TranslationService directly.
 */
using QuataNia.Localization;
using Xunit;

namespace QuataNia.Tests
{
    public class LocalizationTests
    {
        [Fact]
        public void TranslateGivesTheEnglishTextOrTheKeyWhenThereIsNone()
        {
            // A known key gives its English text, while an unknown key comes back unchanged
            // instead of failing.
            Assert.Equal("DASHBOARD", new TranslateExtension { Text = "DashboardPageTitle" }.ProvideValue(null));
            Assert.Equal("Lean back", TranslationService.Translate("BackMobilisationLeanBackward"));
            Assert.Equal("NoSuchKey", new TranslateExtension { Text = "NoSuchKey" }.ProvideValue(null));
        }
    }
}
