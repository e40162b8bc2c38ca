/*
 * Holds the firmware version strings, the bundled file name and the update status values that
 * firmware handling compares against.
 */
namespace QuataNia.Common.Enums
{
    public static class FirmwareConstants
    {
        public static class FirmwareVersion
        {
            public static readonly string FirmwareVersionNumberCurrent = "01.16.12";
            public static readonly string FirmwareVersionNumberForceUpdate = "00.12.01";
            /// <summary>
            /// The file name carries the same digits as FirmwareVersionNumberCurrent, joined by
            /// underscores.
            /// </summary>
            public static readonly string FirmwareFile = ".firmware_01_16_12.bin";
            public static readonly string FirmwareStatusUpdatedLokal = "local_firmware";
            public static readonly string FirmwareStatusUpdatedUpdateNeeded = "update_needed";
        }
    }
}
