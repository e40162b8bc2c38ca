/*
 * Gives taps on habit items a visual response: if the tapped element is bound to a HabitVM and the
 * double-tap guard allows it, the item's highlight is shown, the shared tab task is completed as
 * tapped, and the highlight is hidden after the grid cell animation delay.
 */
using System;
using System.Reactive.Linq;
using System.Threading.Tasks;
using QuataNia.Cells;
using QuataNia.Controls;
using QuataNia.Effects;
using QuataNia.ViewModels;
using ReactiveUI;
using Plugin.Settings.Abstractions;
using Xamarin.Forms;

namespace QuataNia.Views
{
    public partial class ExerciseOverviewPage : BaseTabPage<ExerciseOverviewPageViewModel>
    {
        public ExerciseOverviewPage()
        {
            InitializeComponent();
        }
        
        async void OnViewTapped(object sender, EventArgs e)
        {
            if (sender is VisualElement visualElement && visualElement.BindingContext is HabitVM exercise)
            {
                // A true result means the tap is treated as a repeat and ignored.
                if (await SettingsService.PreventDoubleTapOnViewModels(sender) == true)
                {
                    return;
                }

                // The highlight sits in the item template, so it is found in the tapped item, not as a field.
                var ClickEffect = visualElement.FindByName<BoxView>("ClickEffect");
                ClickEffect.IsVisible = true;
                // TrySetResult does not throw if the shared source has already been completed.
                BaseViewModel.TabTsc.TrySetResult(TabTaskResult.Tapped);
                await Task.Delay(GridCell.AnimationTimeout);
                ClickEffect.IsVisible = false;
            }
        }
    }
}
