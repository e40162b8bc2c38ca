/*
 * Holds a user profile as a Realm object that Json.NET fills from snake_case JSON keys, with the
 * token read from JSON but kept out of Realm storage.
 */
namespace QuataNia.Model
{
    using Newtonsoft.Json;
    using Realms;

    /**
     * User Profile. Based on the JWT token claims.
    */
    [Preserve(AllMembers = true)]
    public class Profile : RealmObject
    {
        /// <summary>
        /// Realm's Ignored attribute leaves Token out of the stored schema, so it lives only on the
        /// in-memory instance.
        /// </summary>
        [JsonProperty("token"), Ignored]
        public string Token { get; set; }

        [Preserve, JsonProperty("name")]
        public string Name { get; set; }

        [Preserve, JsonProperty("user_email")]
        public string UserEmail { get; set; }

        [Preserve, JsonProperty("user_nicename")]
        private string UserNicename { get; set; }

        [Preserve, JsonProperty("user_display_name")]
        public string UserDisplayName { get; set; }

        public Profile()
        {
        }
    }
}
