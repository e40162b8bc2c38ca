using System;
using Newtonsoft.Json;

namespace QuataNia.Model.Community
{
    /// <summary>
    /// A feed entry telling of a user's training day in a program, as FeedProgramViewCell shows it.
    /// </summary>
    public class FeedProgram : IFeedItem
    {
        [JsonProperty("date")]
        public DateTimeOffset Date { get; set; }

        [JsonProperty("full_name")]
        public string Username { get; set; }

        [JsonProperty("icon")]
        public string Icon { get; set; }

        [JsonProperty("program_week_day")]
        public string ProgramWeekDayText { get; set; }

        [JsonProperty("done_modules")]
        public string DoneModules { get; set; }

        [JsonProperty("duration")]
        public string UserDuration { get; set; }

        [JsonProperty("corepoints")]
        public int Corepoints { get; set; }

        [JsonIgnore]
        public string TimeAgoText => Date.DateTime.TimeAgo();
    }
}
