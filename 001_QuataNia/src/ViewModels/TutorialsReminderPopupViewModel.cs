/*
 * Shows the reminder popup for the guided tour and keeps its don't-show-again checkbox in the
 * settings store: the box starts from the stored value, and every change is written back at once.
 * Start closes the popup and then opens the KPI start page. Later only closes it.
 */
using System;
using System.Reactive;
using System.Threading.Tasks;
using QuataNia.Common.Enums;
using Plugin.Settings;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Sextant;
using Splat;

namespace QuataNia.ViewModels
{
    /// <summary>
    /// Reminds of the guided tour: Start opens it, Later closes; the checkbox stores that the
    /// reminder is not to show again.
    /// </summary>
    public class TutorialsReminderPopupViewModel : BasePopupPageViewModel
    {
        [Reactive]
        public bool DontShowAgain { get; set; }

        public ReactiveCommand<Unit, Unit> NavigateButtonCommand { get; }

        public ReactiveCommand<Unit, Unit> CancelButtonCommand { get; }

        public TutorialsReminderPopupViewModel()
        {
            NavigationService = Locator.Current.GetService<INavigationService>();
            DontShowAgain = CrossSettings.Current.GetValueOrDefault(DataKey.DontShowTutorialReminderAgain, false);
            // WhenAnyValue also emits the current value when subscribed, so the value just read is
            // written back once before any toggle.
            this.WhenAnyValue(x => x.DontShowAgain)
                .Subscribe(value => CrossSettings.Current.AddOrUpdateValue(DataKey.DontShowTutorialReminderAgain, value));

            NavigateButtonCommand = ReactiveCommand.CreateFromTask(Handle_NavigateButtonCommand);
            CancelButtonCommand = ReactiveCommand.CreateFromTask(NavigateBack);
        }

        private async Task Handle_NavigateButtonCommand()
        {
            // Closing first means the tour page opens with the popup already gone.
            await NavigateBack();
            await NavigationService.Navigate<KpiStartPageViewModel>();
        }
    }
}
