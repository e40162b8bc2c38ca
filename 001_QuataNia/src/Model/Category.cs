using System.Collections.Generic;
using Newtonsoft.Json;
using Realms;

namespace QuataNia.Model
{
    /// <summary>
    /// A program category; Program looks categories up by Order and shows the first module's name.
    /// </summary>
    public class Category : RealmObject
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("icon")]
        public string Icon { get; set; }

        [JsonProperty("order")]
        public int Order { get; set; }

        [JsonProperty("modules")]
        public IList<Module> CategoryModules { get; }
    }
}
