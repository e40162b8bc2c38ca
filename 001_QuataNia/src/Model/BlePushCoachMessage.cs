using QuataNia.Enums;

namespace QuataNia.Model
{
    /// <summary>
    /// A coach message built from a push the clip sent over BLE: PushText for the phone's notification, the rest
    /// for the coach card.
    /// </summary>
    public class BlePushCoachMessage : CoachMessage
    {
        public BlePushType PushType { get; set; }

        public int Value { get; set; }

        public string PushText { get; set; }
    }
}
