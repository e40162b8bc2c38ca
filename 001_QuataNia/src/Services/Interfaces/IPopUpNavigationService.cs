/*
 * Contract that shows a popup by view type, with an optional view-model type, parameter dictionary
 * and confirmation command, and closes it again.
 */
using ReactiveUI;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Threading.Tasks;

namespace QuataNia.Services.Interfaces
{
    public interface IPopUpNavigationService
    {

        Task ShowPopUp(Type popUpType, Type popUpViewModel = null, Dictionary<string, object> popUpParameters = null, ReactiveCommand<object, Unit> confirmarionCallBack = null);
        Task ClosePopUp();
    }
}
