/*
 * Turns the picker's events into pushes on the view model's observable streams: a live selection
 * change, a cancel and an OK each emit a selection collection through OnNext. The page also sets
 * its colours and hides the navigation bar, and it gives the first two picker columns fixed
 * widths.
 */
using System.Collections.ObjectModel;
using QuataNia.ViewModels;
using Syncfusion.SfPicker.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuataNia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LEDLightsPage : BasePage<LEDLightsPageViewModel>
    {
        public LEDLightsPage() : base(Color.FromHex("#313435"), Color.FromHex("#313435"))
        {
            NavigationPage.SetHasNavigationBar(this, false);
            InitializeComponent();
        }
        private void picker_SelectionChanged(object sender, Syncfusion.SfPicker.XForms.SelectionChangedEventArgs e)
        {
            // Events that fire before a binding context is assigned are dropped.
            if (BindingContext != null)
            {
                // The as cast yields null when NewValue is not an ObservableCollection<object>, so
                // subscribers can receive null.
                ViewModel.WhenSelectionChanged.OnNext(e.NewValue as ObservableCollection<object>);
            }
        }

        private void picker_CancelButtonClicked(object sender, Syncfusion.SfPicker.XForms.SelectionChangedEventArgs e)
        {
            if (BindingContext != null)
            {
                // On cancel, OldValue (the selection from before the change) is pushed.
                ViewModel.WhenSelectionCancelled.OnNext(e.OldValue as ObservableCollection<object>);
            }
        }

        private void picker_OkButtonClicked(object sender, Syncfusion.SfPicker.XForms.SelectionChangedEventArgs e)
        {
            if (BindingContext != null)
            {
                ViewModel.WhenSelectionApplied.OnNext(e.NewValue as ObservableCollection<object>);
            }
        }

        /// <summary>
        /// Column 0 is set to 100 and column 1 to 250. Any other column keeps the picker's default
        /// width.
        /// </summary>
        private void picker_OnColumnLoaded(object sender, ColumnLoadedEventArgs e)
        {
            if (e.Column == 0)
            {
                e.ColumnWidth = 100;
            }
            if (e.Column == 1)
            {
                e.ColumnWidth = 250;
            }
        }
    }
}
