using System;
using Newtonsoft.Json;

namespace QuataNia.Model
{
    /// <summary>
    /// A community feed post that links to a page.
    /// </summary>
    public class FeedPost : IFeedItem
    {
        [JsonProperty("date")]
        public DateTimeOffset Date { get; set; }

        [JsonProperty("link")]
        public string Link { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("text")]
        public string Text { get; set; }

        [JsonIgnore]
        public string TimeAgoText => Date.DateTime.TimeAgo();
    }
}
