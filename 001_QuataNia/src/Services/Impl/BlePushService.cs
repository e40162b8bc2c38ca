using System;
using System.Reactive.Linq;
using Plugin.Settings;
using QuataNia.Common.Enums;
using QuataNia.Enums;
using QuataNia.Resx;
using QuataNia.Services.Interfaces;
using ReactiveUI;
using Xamarin.Forms;

namespace QuataNia.Services.Impl
{
    /// <summary>
    /// The clip's feedback pushes (notification 08 tt vvvv, see ClipService) and the start of a daily exercise window
    /// (ExerciseEventScheduler) become the coach message for a while and, while the user keeps the push
    /// notifications on (Setup), a local notification with the push's text. Only for a logged-in user.
    /// </summary>
    public class BlePushService
    {
        public const int DisplaySeconds = 300;

        private readonly IInfrastructureMessageService _messageService;
        private readonly IUserManagement _userManagement;

        public BlePushService(IClipService clipService, IExerciseEventScheduler exerciseEventScheduler,
            IInfrastructureMessageService messageService, IUserManagement userManagement)
        {
            _messageService = messageService;
            _userManagement = userManagement;

            clipService.WhenClipDataReceived.Where(args => args.Data?.Length >= 4 && args.Data[0] == 0x08)
                .Subscribe(args => Push((BlePushType)args.Data[1], args.Data[2] << 8 | args.Data[3]));
            exerciseEventScheduler.ExerciseStatusChanged.Where(type => type == EventType.ExerciseSchedulerStarted)
                .ObserveOn(RxApp.MainThreadScheduler)
                .Subscribe(_ => Push(BlePushType.DailyExercise, 0));
            exerciseEventScheduler.ScheduleNextEvent();
        }

        private void Push(BlePushType type, int value)
        {
            if (!_userManagement.IsLogged())
                return;
            var message = _messageService.BuildBlePushMessage(type, value);
            _messageService.SetBlePushMessage(message, DisplaySeconds);
            if (CrossSettings.Current.GetValueOrDefault(DataKey.IsPushNotificationsOn, true))
                DependencyService.Get<ILocalNotifications>()?.CoachMessage(type.ToString(), (int)type, AppResources.Coach, AppResources.Coach, message.PushText);
        }
    }
}
