/*
 * Contract for the current coach message. A message is set by id, or as a BLE push message, with a
 * display time in seconds. It can be read back by clip id or as the current message, cleared, or
 * forced to expire. The contract also checks whether a message type can be switched to, and
 * carries the command set for message actions.
 */
using QuataNia.Enums;
using QuataNia.Model;
using QuataNia.Services.Impl.PushNotification;
using ReactiveUI;
using Sextant;
using System.Reactive;
using System.Reactive.Subjects;
using System.Threading.Tasks;

namespace QuataNia.Services.Interfaces
{
    public interface IInfrastructureMessageService
    {
        CoachMessage GetCurrentMessageById(int clipMessageId);

        Task<int> UpdateInfrastuctureMessage();

        CoachMessage GetCurrentCoachMessage();

        IInfrastructureMessageCommands InfrastructureMessageCommands { get; set; }

        bool NavigateToMainPage { get; set; }

        void SetMessage(CoachMessagesId message, int timeToDisplayInSeconds);

        void ClearMessages();

        void SetBlePushMessage(BlePushCoachMessage message, int timeToDisplayInSeconds);

        void CheckIfBlePushShouldBeDisplayed();

        BlePushCoachMessage BuildBlePushMessage(BlePushType id, int value);

        bool IsMessageCanBeSwitchedTo(CoachMessagesType type);

        void ForceMessageExpiration();
    }
}
