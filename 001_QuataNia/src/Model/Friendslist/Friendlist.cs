using System.Collections.Generic;
using Newtonsoft.Json;

namespace QuataNia.Model.Friendslist
{
    /// <summary>
    /// The user's friends and friend requests as the server returns them.
    /// </summary>
    public class Friendlist
    {
        [JsonProperty("friends")]
        public List<FriendsSearchResult> Friends { get; set; } = new List<FriendsSearchResult>();

        /// <summary>Requests other users sent to this one.</summary>
        [JsonProperty("requests")]
        public List<FriendsSearchResult> Requests { get; set; } = new List<FriendsSearchResult>();
    }
}
