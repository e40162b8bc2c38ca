using Newtonsoft.Json;
using ReactiveUI;

namespace QuataNia.Model.Friendslist
{
    /// <summary>
    /// A user found by the friends search. IsRequested is set while a friend request is sent.
    /// </summary>
    public class FriendsSearchResult : ReactiveObject
    {
        private bool _isRequested;

        [JsonProperty("user_id")]
        public int UserId { get; set; }

        [JsonProperty("is_requested")]
        public bool IsRequested
        {
            get => _isRequested;
            set => this.RaiseAndSetIfChanged(ref _isRequested, value);
        }
    }
}
