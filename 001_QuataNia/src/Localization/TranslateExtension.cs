using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuataNia.Localization
{
    /// <summary>
    /// {i18n:Translate Key} in XAML; also usable from code with a null service provider.
    /// </summary>
    [ContentProperty("Text")]
    public class TranslateExtension : IMarkupExtension
    {
        public string Text { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            return TranslationService.Translate(Text);
        }
    }
}
