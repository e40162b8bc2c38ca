using QuataNia.Localization;
using Xamarin.Forms;

namespace QuataNia.Views
{
    /// <summary>
    /// Loads the item template of the hints list of the code-built challenge pages (the shape XamlC gives the
    /// loader of an anonymous DataTemplate): a padded grid with the hint text, as in
    /// BackwardStretchingChallengePage.xaml. The page's Font and colours are resolved dynamically once the
    /// item is in the page.
    /// </summary>
    public class HintsTemplateLoader
    {
        public Page root;

        public object[] parentValues;

        public object LoadDataTemplate()
        {
            var grid = new Grid { Padding = new Thickness(10, 10, 10, 10) };
            foreach (var height in new[] { GridLength.Auto, GridLength.Auto, GridLength.Auto, GridLength.Auto, GridLength.Star, GridLength.Auto })
                grid.RowDefinitions.Add(new RowDefinition { Height = height });

            var hint = new Label
            {
                Text = (string)new TranslateExtension { Text = "Hint1_Description" }.ProvideValue(null),
                FontSize = 11,
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Fill
            };
            hint.SetDynamicResource(Label.FontFamilyProperty, "Font");
            hint.SetDynamicResource(Label.TextColorProperty, "PrimaryTextColor");
            hint.SetDynamicResource(VisualElement.StyleProperty, "PrimaryButtonStyle");
            Grid.SetRow(hint, 0);
            grid.Children.Add(hint);
            return grid;
        }
    }
}
