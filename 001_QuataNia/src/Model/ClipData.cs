using System;
using Realms;

namespace QuataNia.Model
{
    /// <summary>
    /// Stored in Realm and cleared with the user or program cache: one notification of the clip (BleDataService).
    /// </summary>
    public class ClipData : RealmObject
    {
        /// <summary>
        /// The notification's bytes in hex, e.g. "0650" (battery 80 %).
        /// </summary>
        public string Data { get; set; }

        public DateTimeOffset RecievedAt { get; set; }
    }
}
