/*
 * Preference keys for the last BLE device's id and MAC address and for the coach page's first-open
 * flag.
 */
namespace QuataNia.Common.Enums
{
    public class PreferencesKeys
    {
        public const string LastBleDevice = "lastUuidClip";
        public const string LastBleDeviceMacAddress = "lastBleDeviceMacAddress";
        public const string CoachPageOpenTheFirstTime = "coachOpenTheFirstTime";
    }
}
