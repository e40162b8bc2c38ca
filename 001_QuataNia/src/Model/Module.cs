/*
 * A Realm-stored module of a category, named from the JSON "name" field.
 */
using Newtonsoft.Json;
using Realms;

namespace QuataNia.Model
{
    public class Module : RealmObject
    {
        [JsonProperty("name")]
        public string Name { get; set; }
    }
}
