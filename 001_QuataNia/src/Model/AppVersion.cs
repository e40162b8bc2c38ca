using Newtonsoft.Json;

namespace QuataNia.Model
{
    /// <summary>
    /// The lowest app version the server still accepts.
    /// </summary>
    public class AppVersion
    {
        [JsonProperty("min_version")]
        public string MinVersion { get; set; }
    }
}
