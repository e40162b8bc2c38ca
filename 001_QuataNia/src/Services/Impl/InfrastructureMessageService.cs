/*
 * Picks the one coach message to show and publishes it with its button through IClipService.
 * GetCurrentCoachMessage walks a fixed priority: an unexpired infrastructure message set for a
 * time, then clip disconnected, outdated firmware, calibration still pending, then any other
 * unexpired timed message, and last a message chosen from the day's KPI card. SetMessage and
 * SetBlePushMessage stamp an expiry and republish; a push that may not yet replace the shown
 * message waits in a pending slot. Clip data, connection changes and button callbacks all lead to
 * UpdateInfrastuctureMessage, which republishes only when the id or text changed.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Plugin.Settings;
using QuataNia.Bluetooth.Interfaces;
using QuataNia.Common.Enums;
using QuataNia.Enums;
using QuataNia.Localization;
using QuataNia.Model;
using QuataNia.Services.Interfaces;

namespace QuataNia.Services.Impl
{
    /// <summary>
    /// Chooses the coach message, in the order of CoachMessagesType: an infrastructure message set for a time
    /// (calibration done), else the first that the state calls for: no clip connected, newer firmware than the clip's,
    /// calibration missing; then a message set for a time (SetMessage, a BLE push) until it expires; else the day's KPIs
    /// from the clip's counters card against the goals of the KPI rings (upright 60, lean-back 30, steps 1800,
    /// movements 1500). The chosen message and its button go out through IClipService.
    /// </summary>
    public class InfrastructureMessageService : IInfrastructureMessageService
    {
        /// <summary>
        /// ByKpis tests these goals, and Fill uses them to turn the day's counts into percentages.
        /// </summary>
        public const int UprightGoal = 60;
        public const int LeanbackGoal = 30;
        public const int StepsGoal = 1800;
        public const int MovementsGoal = 1500;

        private readonly IClipService _clipService;
        private readonly IConnector _connector;
        private readonly IDataService _dataService;
        /// <summary>
        /// The message set for a time; it stays here after it expires, and IsShowing decides
        /// whether it still counts.
        /// </summary>
        private CoachMessage _setMessage;
        /// <summary>
        /// A push that was refused while a message that may not be replaced was showing; only one
        /// waits, and a later refused push replaces it.
        /// </summary>
        private BlePushCoachMessage _pendingPush;
        private int _pendingPushSeconds;
        /// <summary>
        /// The last message sent out, used only to skip republishing an unchanged message.
        /// </summary>
        private CoachMessage _published;

        public InfrastructureMessageService(IClipService clipService, IConnector connector, IDataService dataService,
            IInfrastructureMessageCommands infrastructureMessageCommands)
        {
            _clipService = clipService;
            _connector = connector;
            _dataService = dataService;
            InfrastructureMessageCommands = infrastructureMessageCommands;

            // Calibrated (0A), new counters (02) or firmware (05), a link change or a button's callback: the state
            // that chooses the message has changed.
            clipService.WhenClipDataReceived.Where(args => args.Data?.Length > 0).Subscribe(args =>
            {
                // The first byte selects the kind of clip data; other kinds leave the message as
                // it is.
                if (args.Data[0] == 0x0A)
                    SetMessage(CoachMessagesId.CalibrationDone, 60);
                else if (args.Data[0] == 0x02 || args.Data[0] == 0x05)
                    UpdateInfrastuctureMessage();
            });
            clipService.ClipConnectionStatusChanged.Subscribe(_ => UpdateInfrastuctureMessage());
            infrastructureMessageCommands.DoAction.Subscribe(_ => UpdateInfrastuctureMessage());
        }

        public IInfrastructureMessageCommands InfrastructureMessageCommands { get; set; }

        public bool NavigateToMainPage { get; set; }

        /// <summary>
        /// Zero means the current choice; any other value is cast to an id and built directly,
        /// without checking the state.
        /// </summary>
        public CoachMessage GetCurrentMessageById(int clipMessageId) =>
            clipMessageId == 0 ? GetCurrentCoachMessage() : Build((CoachMessagesId)clipMessageId);

        public CoachMessage GetCurrentCoachMessage()
        {
            // A timed infrastructure message such as CalibrationDone outranks every state check
            // until it expires.
            if (IsShowing(_setMessage) && _setMessage.Type == CoachMessagesType.Infrastructure)
                return _setMessage;
            if (!_connector.IsDeviceConnected)
                return Build(CoachMessagesId.NoClipPaired);
            var firmware = _clipService.CurrentClipFirmwareVersion.Value;
            // A null or empty firmware string skips this check; the comparison is ordinal, by
            // character codes rather than numbers.
            if (!string.IsNullOrEmpty(firmware) &&
                string.CompareOrdinal(firmware, FirmwareConstants.FirmwareVersion.FirmwareVersionNumberCurrent) < 0)
                return Build(CoachMessagesId.NewClipFirmware);
            // An absent setting counts as true, so calibration stays required until false is
            // stored under this key.
            if (CrossSettings.Current.GetValueOrDefault(DataKey.IsClipCalibrationFirstTime, true))
                return Build(CoachMessagesId.CalibrationRequired);
            // A timed message of a lower type, such as a push, shows only once the clip is
            // connected, up to date and calibrated.
            if (IsShowing(_setMessage))
                return _setMessage;
            return Build(ByKpis(_clipService.GetActiveCards().FirstOrDefault(c => c.CardType == "kpi")));
        }

        /// <summary>
        /// Publishes the current message (and its button) when it differs from the one shown; returns its id.
        /// </summary>
        public Task<int> UpdateInfrastuctureMessage()
        {
            // Promoting a waiting push first lets it take part in this choice.
            CheckIfBlePushShouldBeDisplayed();
            var message = GetCurrentCoachMessage();
            // On the first call _published is null, so the message always goes out; a same-id
            // message whose filled-in numbers changed is republished too.
            if (message.Id != _published?.Id || message.Text != _published?.Text)
            {
                _published = message;
                _clipService.CoachButtonActionChanged.OnNext(InfrastructureMessageCommands.GetCommandForMessage(message));
                _clipService.CoachMessageChanged.OnNext(message);
            }
            // The work is synchronous; the task is already completed.
            return Task.FromResult((int)message.Id);
        }

        public void SetMessage(CoachMessagesId message, int timeToDisplayInSeconds) =>
            Show(Build(message), timeToDisplayInSeconds);

        public void ClearMessages()
        {
            _setMessage = null;
            _pendingPush = null;
            UpdateInfrastuctureMessage();
        }

        /// <summary>
        /// A push waits while a message of a higher type is shown.
        /// </summary>
        public void SetBlePushMessage(BlePushCoachMessage message, int timeToDisplayInSeconds)
        {
            // The expiry of a waiting push is set only when it is promoted, so its full display
            // time starts then.
            if (IsMessageCanBeSwitchedTo(CoachMessagesType.BlePush))
                Show(message, timeToDisplayInSeconds);
            else
                (_pendingPush, _pendingPushSeconds) = (message, timeToDisplayInSeconds);
        }

        public void CheckIfBlePushShouldBeDisplayed()
        {
            // Does nothing while no push waits or the shown message may not be replaced; it does
            // not republish, which is left to the caller.
            if (_pendingPush == null || !IsMessageCanBeSwitchedTo(CoachMessagesType.BlePush))
                return;
            _pendingPush.ExpiresAt = DateTime.UtcNow.AddSeconds(_pendingPushSeconds);
            _setMessage = _pendingPush;
            _pendingPush = null;
        }

        public BlePushCoachMessage BuildBlePushMessage(BlePushType id, int value)
        {
            // The resource keys follow the push type's enum name, for example BlePushBattery plus
            // PushText, CoachText and CoachButtonText.
            var key = "BlePush" + id;
            var button = TranslationService.Translate(key + "CoachButtonText");
            return new BlePushCoachMessage
            {
                Id = CoachMessagesId.BlePush,
                Type = CoachMessagesType.BlePush,
                PushType = id,
                Value = value,
                PushText = TranslationService.Translate(key + "PushText"),
                Text = TranslationService.Translate(key + "CoachText"),
                ButtonText = button == key + "CoachButtonText" ? null : button,
            };
        }

        /// <summary>
        /// True when nothing unexpired is set; otherwise the requested type must be the same as or
        /// greater than the shown one by enum value.
        /// </summary>
        public bool IsMessageCanBeSwitchedTo(CoachMessagesType type) => !IsShowing(_setMessage) || _setMessage.Type <= type;

        /// <summary>
        /// Only drops the timed message: a waiting push is kept and nothing is republished until
        /// the next update.
        /// </summary>
        public void ForceMessageExpiration() => _setMessage = null;

        private void Show(CoachMessage message, int seconds)
        {
            // The expiry is written onto the message object itself, in UTC like IsShowing's check.
            message.ExpiresAt = DateTime.UtcNow.AddSeconds(seconds);
            _setMessage = message;
            UpdateInfrastuctureMessage();
        }

        /// <summary>
        /// A message with no expiry counts as showing indefinitely.
        /// </summary>
        private static bool IsShowing(CoachMessage message) => message != null && (message.ExpiresAt == null || message.ExpiresAt > DateTime.UtcNow);

        private static CoachMessagesId ByKpis(OfficeCoachCard kpis)
        {
            // Without a KPI card, or with all four counts at zero, there is nothing to report.
            if (kpis == null || kpis.UprightCount + kpis.LeanbackCount + kpis.StepCount + kpis.MovementCount == 0)
                return CoachMessagesId.NothingToSay;
            // Lean-back is checked first, so reaching 30 asks for upright sitting even when other
            // goals are met.
            if (kpis.LeanbackCount >= LeanbackGoal)
                return CoachMessagesId.DoUpright;
            if (kpis.UprightCount >= UprightGoal)
                return CoachMessagesId.PraiseUpright;
            if (kpis.StepCount >= StepsGoal)
                return CoachMessagesId.PraiseSteps;
            if (kpis.MovementCount >= MovementsGoal)
                return CoachMessagesId.PraiseMovements;
            // Compares steps/1800 with movements/1500 by cross-multiplying, and asks for the one
            // further behind. With 900 steps and 600 movements: 900×1500 = 1,350,000 is not below
            // 600×1800 = 1,080,000, so DoMovements. The earlier returns keep both counts below
            // their goals here.
            return kpis.StepCount * MovementsGoal < kpis.MovementCount * StepsGoal ? CoachMessagesId.DoSteps : CoachMessagesId.DoMovements;
        }

        /// <summary>
        /// The texts are the resources CoachMessageInfra* and CoachMessageOfc* (first variant), with the user's first
        /// name and the day's numbers put in.
        /// </summary>
        private CoachMessage Build(CoachMessagesId id)
        {
            // Any other id uses its enum name, for example PraiseUpright gives
            // CoachMessageOfcPraiseUpright1, as an office message.
            var (key, type) = id switch
            {
                CoachMessagesId.NoClipPaired => ("CoachMessageInfraNoClipPaired", CoachMessagesType.Infrastructure),
                CoachMessagesId.NewClipFirmware => ("CoachMessageInfraNewClipFirmware", CoachMessagesType.Infrastructure),
                CoachMessagesId.CalibrationRequired => ("CoachMessageOfcCalibrationRequired", CoachMessagesType.Infrastructure),
                CoachMessagesId.CalibrationDone => ("CoachMessageOfcCalibrationDone", CoachMessagesType.Infrastructure),
                CoachMessagesId.NoMessages => ("CoachMessageInfraNoMessages", CoachMessagesType.Office),
                _ => ("CoachMessageOfc" + id + "1", CoachMessagesType.Office),
            };
            // A translation that comes back equal to its key gives no button text.
            var button = TranslationService.Translate(key + "Button");
            return new CoachMessage
            {
                Id = id,
                Type = type,
                Text = Fill(TranslationService.Translate(key)),
                ButtonText = button == key + "Button" ? null : button,
            };
        }

        private string Fill(string text)
        {
            var kpis = _clipService.GetActiveCards().FirstOrDefault(c => c.CardType == "kpi");
            // With no data instance or no profile the name is empty; Trim then removes whitespace
            // left at either end.
            var firstName = _dataService.GetInstance()?.All<UserProfile>().FirstOrDefault()?.FirstName ?? string.Empty;
            // Integer percentages that truncate and are capped by the goals. With 45 upright,
            // 45×100/60 = 75; with 600 movements, 100 − 600×100/1500 = 60.
            return text.Replace("{firstname}", firstName).Trim()
                .Replace("{goalupright%}", (Math.Min(kpis?.UprightCount ?? 0, UprightGoal) * 100 / UprightGoal).ToString())
                .Replace("{movementrest%}", (100 - Math.Min(kpis?.MovementCount ?? 0, MovementsGoal) * 100 / MovementsGoal).ToString())
                .Replace("{movementsteps}", (kpis?.StepCount ?? 0).ToString());
        }
    }
}
