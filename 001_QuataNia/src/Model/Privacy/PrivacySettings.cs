using Newtonsoft.Json;

namespace QuataNia.Model.Privacy
{
    /// <summary>
    /// A privacy setting of the user as the server returns it.
    /// </summary>
    public class PrivacySettings
    {
        public const string CommunityVisibility = "community_visibility";
        public const string ShareResults = "share_results";
        public const string Rankings = "rankings";

        [JsonProperty("key")]
        public string Key { get; set; }

        [JsonProperty("value")]
        public bool Value { get; set; }
    }
}
