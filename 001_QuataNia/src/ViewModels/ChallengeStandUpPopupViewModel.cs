/*
 * Backs a popup whose button command saves the don't-show-again checkbox value to persistent
 * settings and then signals confirmation through the inherited callback.
 */
using System;
using System.Reactive;
using QuataNia.Common.Enums;
using Plugin.Settings;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace QuataNia.ViewModels
{
    public class ChallengeStandUpPopupViewModel : BasePopupPageViewModel
    {
        [Reactive] public bool DontShowAgain { get; set; }
        [Reactive] public ReactiveCommand<Unit, Unit> NavigateButtonCommand { get; set; }
        public ChallengeStandUpPopupViewModel()
        {
            NavigateButtonCommand = ReactiveCommand.CreateFromTask(async _ =>
            {
                // Written first, so the setting is stored before anything reacting to the
                // confirmation runs.
                CrossSettings.Current.AddOrUpdateValue(DataKey.DontShowStandUpPopupAgain, DontShowAgain);
                // If no callback is set, pressing the button only saves the setting.
                ConfirmationCallback?.Execute(true).Subscribe();
            });
        }
    }
}
