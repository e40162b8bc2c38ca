using System.Linq;
using Newtonsoft.Json;
using ReactiveUI;

namespace QuataNia.Model.Friendslist
{
    /// <summary>
    /// A user found by the friends search. IsRequested is set while a friend request is sent.
    /// The server gives friends and requests in the same shape, so the friends list shows these too;
    /// a dummy row (IsDummy) stands for a friend still to add.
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

        [JsonProperty("is_friend")]
        public bool IsFriend { get; set; }

        [JsonProperty("first_name")]
        public string FirstName { get; set; }

        [JsonProperty("last_name")]
        public string LastName { get; set; }

        [JsonProperty("full_name")]
        public string FullName { get; set; }

        [JsonProperty("profile_picture")]
        public string ProfileImage { get; set; }

        [JsonIgnore]
        public bool IsDummy { get; set; }

        [JsonIgnore]
        public bool IsNotShowSeparationLine { get; set; }

        [JsonIgnore]
        public string FirstAndLastName => string.IsNullOrWhiteSpace($"{FirstName}{LastName}") ? FullName : $"{FirstName} {LastName}".Trim();

        [JsonIgnore]
        public string NameInitials => string.Concat((FirstAndLastName ?? "").Split(' ', System.StringSplitOptions.RemoveEmptyEntries)
            .Take(2).Select(part => char.ToUpper(part[0])));
    }
}
