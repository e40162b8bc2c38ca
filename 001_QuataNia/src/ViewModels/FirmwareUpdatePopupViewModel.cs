/*
 * Backs a firmware-update popup: its button command starts the inherited confirmation callback, if
 * one is set, and then navigates back out of the popup.
 */
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using System;
using System.Reactive;

namespace QuataNia.ViewModels
{
    public class FirmwareUpdatePopupViewModel : BasePopupPageViewModel
    {
        [Reactive]
        public ReactiveCommand<Unit, Unit> NavigateButtonCommand { get; set; }

        public FirmwareUpdatePopupViewModel()
        {
            NavigateButtonCommand = ReactiveCommand.CreateFromTask(async () =>
            {
                ConfirmationCallback?.Execute().Subscribe();
                await NavigateBack();
            });
        }
    }
}
