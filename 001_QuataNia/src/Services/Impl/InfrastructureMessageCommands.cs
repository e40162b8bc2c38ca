using System;
using System.Reactive;
using System.Reactive.Subjects;
using QuataNia.Enums;
using QuataNia.Model;
using QuataNia.Services.Interfaces;
using QuataNia.ViewModels;
using QuataNia.Views;
using ReactiveUI;
using Sextant;

namespace QuataNia.Services.Impl
{
    /// <summary>
    /// The buttons of the coach messages. A message whose action has no command here gets no button. The clip
    /// connection opens the clip settings, where the clip is paired, as the office tab's clip picture does; a new clip
    /// firmware opens the updates page. Each action ends with DoAction,
    /// which makes the message service choose the message again.
    /// </summary>
    public class InfrastructureMessageCommands : IInfrastructureMessageCommands
    {
        private readonly INavigationService _navigationService;

        public InfrastructureMessageCommands(INavigationService navigationService, IPopUpNavigationService popUpNavigationService)
        {
            _navigationService = navigationService;
            // The popups report to their opener, which closes them.
            ConnectionPopupCallback = ReactiveCommand.CreateFromTask<object>(async _ =>
            {
                await popUpNavigationService.ClosePopUp();
                DoAction.OnNext(CoachMessagesId.None);
            });
            OpenCalibrationPopupCommand = ReactiveCommand.CreateFromTask(() =>
                popUpNavigationService.ShowPopUp(typeof(CalibrationPopup), typeof(CalibrationPopupViewModel), null, ConnectionPopupCallback));
            OpenPageAction = OpenPage;
            OpenConnectClipPopupCommand = OpenPageCommand(typeof(ClipSettingsPageViewModel));
            GoToClipUpdatesPage = OpenPageCommand(typeof(UpdatesPageViewModel));
        }

        public ReactiveCommand<Unit, Unit> OpenCalibrationPopupCommand { get; set; }

        public ReactiveCommand<Unit, Unit> GoToClipUpdatesPage { get; set; }

        public ReactiveCommand<object, Unit> ConnectionPopupCallback { get; set; }

        public ReactiveCommand<Unit, Unit> OpenConnectClipPopupCommand { get; set; }

        public Action<Type, NavigationParameters, bool> OpenPageAction { get; set; }

        public Subject<CoachMessagesId> DoAction { get; set; } = new Subject<CoachMessagesId>();

        public ReactiveCommand<Unit, Unit> GetCommandByMessageType(CoachMessagesId messageType) => messageType switch
        {
            CoachMessagesId.NoClipPaired => OpenConnectClipPopupCommand,
            CoachMessagesId.NewClipFirmware => GoToClipUpdatesPage,
            CoachMessagesId.CalibrationRequired => OpenCalibrationPopupCommand,
            _ => null,
        };

        /// <summary>
        /// Pages opened from a push expire the message on arrival ("MessageExpire").
        /// </summary>
        public ReactiveCommand<Unit, Unit> GetCommandByPushType(BlePushType type, int value) => type switch
        {
            BlePushType.Battery => OpenCalibrationPopupCommand,
            BlePushType.Posture or BlePushType.Motion => OpenPageCommand(typeof(BiofeedbackDetailsViewModel)),
            BlePushType.DailyExercise => OpenPageCommand(typeof(UprightChallengePageViewModel), "challengeTime", ExerciseOverviewPageViewModel.UprightChallengeMinutes),
            _ => null,
        };

        public ReactiveCommand<Unit, Unit> GetCommandForMessage(CoachMessage message) => message switch
        {
            BlePushCoachMessage push => GetCommandByPushType(push.PushType, push.Value),
            null => null,
            _ => GetCommandByMessageType(message.Id),
        };

        private ReactiveCommand<Unit, Unit> OpenPageCommand(Type viewModel, string key = null, object value = null) =>
            ReactiveCommand.Create(() =>
            {
                var parameters = new NavigationParameters { { "MessageExpire", true } };
                if (key != null)
                    parameters.Add(key, value);
                OpenPageAction(viewModel, parameters, false);
            });

        /// <summary>
        /// Navigate&lt;TViewModel&gt; for a view model type known only at run time.
        /// </summary>
        private void OpenPage(Type viewModel, NavigationParameters parameters, bool modal)
        {
            var navigate = typeof(INavigationService).GetMethod(nameof(INavigationService.Navigate)).MakeGenericMethod(viewModel);
            ((IObservable<Unit>)navigate.Invoke(_navigationService, new object[] { parameters, null, false, modal, false }))
                .Subscribe(_ => DoAction.OnNext(CoachMessagesId.None));
        }
    }
}
