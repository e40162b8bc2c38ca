using System.Collections.Generic;
using Newtonsoft.Json;
using Realms;

namespace QuataNia.Model
{
    /// <summary>
    /// A device type with its tutorial slides, as downloaded by DeviceManager; each slide links back
    /// through Slide.Device.
    /// </summary>
    public class DeviceInfo : RealmObject
    {
        [JsonProperty("id")]
        [PrimaryKey]
        public int Id { get; set; }

        [JsonProperty("name")]
        public string DeviceName { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("slides")]
        public IList<Slide> Slides { get; }
    }
}
