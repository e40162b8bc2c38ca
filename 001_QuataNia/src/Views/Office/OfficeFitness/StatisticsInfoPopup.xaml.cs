/*
 * Shows a popup page built from its XAML and, each time it appears, stores a persisted setting
 * marking that the statistics popup has been opened.
 */
using QuataNia.Common.Enums;
using Plugin.Settings;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuataNia.Views.Office.OfficeFitness
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StatisticsInfoPopup : PopupPage
    {
        public StatisticsInfoPopup()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // This runs on every appearance, not only the first, so repeated showings just write
            // false again.
            CrossSettings.Current.AddOrUpdateValue(DataKey.IsStatisticsOpenedFirstTime, false);
        }
    }
}
