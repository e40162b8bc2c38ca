using Newtonsoft.Json;

namespace QuataNia.Model
{
    /// <summary>
    /// A clip firmware as the server lists it; FileBytes holds the image once it is loaded.
    /// </summary>
    public class FirmwareInfo
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("version")]
        public string Version { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        /// <summary>
        /// Where the image is downloaded from; none for the firmware that comes with the app.
        /// </summary>
        [JsonProperty("url")]
        public string Url { get; set; }

        [JsonIgnore]
        public byte[] FileBytes { get; set; }
    }
}
