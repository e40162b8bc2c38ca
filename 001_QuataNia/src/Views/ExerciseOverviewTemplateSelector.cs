using System;
using QuataNia.ViewModels;
using Xamarin.Forms;

namespace QuataNia.Views
{
    /// <summary>
    /// Picks the template for a tile by its thumbnail: an svg drawing or a bitmap.
    /// </summary>
    public class ExerciseOverviewTemplateSelector : DataTemplateSelector
    {
        public DataTemplate SvgTemplate { get; set; }

        public DataTemplate JpgTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container) =>
            (item as HabitVM)?.Thumbnail?.EndsWith(".svg", StringComparison.OrdinalIgnoreCase) == true ? SvgTemplate : JpgTemplate;
    }
}
