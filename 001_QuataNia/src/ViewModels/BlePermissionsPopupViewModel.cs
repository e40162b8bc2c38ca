/*
 * Popup view model whose button command closes the popup and then runs the command found under the
 * key "Command" in the popup parameters.
 */
using System;
using System.Reactive;
using ReactiveUI;

namespace QuataNia.ViewModels
{
    public class BlePermissionsPopupViewModel : BasePopupPageViewModel
    {
        private ReactiveCommand<Unit, Unit> buttonAction;
        public ReactiveCommand<Unit, Unit> NavigateButtonCommand
        {
            get
            {
                return ReactiveCommand.CreateFromTask(async () =>
                {
                    await NavigateBack();
                    // The parameter runs only if it is a ReactiveCommand<Unit, Unit>; otherwise
                    // the popup just closes.
                    if (PopupParameters["Command"] is ReactiveCommand<Unit, Unit> command)
                    {
                        command.Execute().Subscribe();
                    }
                });
            }
            set
            {
                buttonAction = value;
                this.RaiseAndSetIfChanged(ref buttonAction, value);
            }
        }
    }
}
