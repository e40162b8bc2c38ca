/*
 * Stores an event's start and end times in Realm, but Newtonsoft.Json skips both when serializing
 * or deserializing.
 */
using Newtonsoft.Json;
using Realms;

namespace QuataNia.Model
{
    public class SchedulerEvent : RealmObject
    {
        [JsonIgnore]
        public long TimeToStart { get; set; }
        [JsonIgnore]
        public long TimeToEnd { get; set; }
    }
}
