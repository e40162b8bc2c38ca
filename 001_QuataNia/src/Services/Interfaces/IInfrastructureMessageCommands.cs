/*
 * Contract that turns coach messages and push types into ReactiveCommands. A lookup by
 * CoachMessagesId, by BlePushType with an int value, or by a whole CoachMessage returns a
 * ReactiveCommand<Unit, Unit>. The named commands and OpenPageAction, which takes a page type,
 * NavigationParameters and a bool, are settable, so their behaviour is supplied from outside.
 * DoAction publishes message ids.
 */
using QuataNia.Enums;
using QuataNia.Model;
using QuataNia.Services.Impl.PushNotification;
using ReactiveUI;
using Sextant;
using System;
using System.Reactive;
using System.Reactive.Subjects;

namespace QuataNia.Services.Interfaces
{
    public interface IInfrastructureMessageCommands
    {
        ReactiveCommand<Unit, Unit> OpenCalibrationPopupCommand { get; set; }

        ReactiveCommand<Unit, Unit> GoToClipUpdatesPage { get; set; }

        ReactiveCommand<object, Unit> ConnectionPopupCallback { get; set; }

        ReactiveCommand<Unit, Unit> OpenConnectClipPopupCommand { get; set; }

        ReactiveCommand<Unit, Unit> GetCommandByMessageType(CoachMessagesId messageType);

        ReactiveCommand<Unit, Unit> GetCommandByPushType(BlePushType type, int value);

        ReactiveCommand<Unit, Unit> GetCommandForMessage(CoachMessage message);

        Action<Type, NavigationParameters, bool> OpenPageAction { get; set; }

        Subject<CoachMessagesId> DoAction { get; set; }
    }
}
