/*
 * Describes one reward entry in the community feed, read from JSON and stored in Realm. The shown
 * name comes from the "full_name" key, and the maximum value is kept as text.
 */
using System;
using Newtonsoft.Json;
using Realms;

namespace QuataNia.Model.Community
{
    [Preserve(AllMembers = true, Conditional = false)]
    public class FeedReward : RealmObject, IFeedItem
    {
        [JsonProperty("full_name")]
        [Preserve]
        public string Username { get; set; }
        
        [JsonProperty("title")]
        [Preserve]
        public string Title { get; set; }
        
        [JsonProperty("subtitle")]
        [Preserve]
        public string Subtitle { get; set; }
        
        [JsonProperty("max_value")]
        [Preserve]
        public string MaxValue { get; set; }
        
        [JsonProperty("icon")]
        [Preserve]
        public string Icon { get; set; }
        
        [JsonProperty("type")]
        [Preserve]
        public string FeedType { get; set; }
        
        [JsonProperty("date")]
        [Preserve]
        public DateTimeOffset Date { get; set; }
        
        /// <summary>
        /// Date.DateTime drops the offset, so 10:00 +02:00 becomes 10:00 whatever the device's time
        /// zone; this value is neither stored nor serialized.
        /// </summary>
        [Ignored]
        [JsonIgnore]
        public string TimeAgoText => Date.DateTime.TimeAgo();
    }
}
