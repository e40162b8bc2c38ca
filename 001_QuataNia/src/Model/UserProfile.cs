using System;
using Newtonsoft.Json;
using Realms;

namespace QuataNia.Model
{
    /// <summary>
    /// The user's profile as the backend sends it, plus the local picture path.
    /// </summary>
    public class UserProfile : RealmObject
    {
        private string _package;
        private DateTimeOffset? _periodStart;
        private DateTimeOffset? _periodEnd;
        private string _subStatus;
        private string _profileImagePath;

        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("first_name")]
        public string FirstName { get; set; }

        [JsonProperty("last_name")]
        public string LastName { get; set; }

        /// <summary>
        /// One of the Male/Female/Other keys of the profile page.
        /// </summary>
        [JsonProperty("sex")]
        public string Sex { get; set; }

        [JsonProperty("weight")]
        public int Weight { get; set; }

        [JsonProperty("height")]
        public int Height { get; set; }

        [JsonProperty("birth_date")]
        public DateTimeOffset? BirthDate { get; set; }

        /// <summary>
        /// Lower-case ISO country code.
        /// </summary>
        [JsonProperty("country")]
        public string Country { get; set; }

        [JsonProperty("mobile_phone")]
        public string MobilePhone { get; set; }

        /// <summary>
        /// The picture's reference on the server.
        /// </summary>
        [JsonProperty("profile_picture")]
        public string ProfilePicture { get; set; }

        [JsonIgnore]
        public byte[] ProfileImage { get; set; }

        /// <summary>
        /// The local picture file, or "default_profile_icon.svg".
        /// </summary>
        [JsonIgnore, WovenProperty]
        public string ProfileImagePath
        {
            get => _profileImagePath;
            set => Set(ref _profileImagePath, value, nameof(ProfileImagePath));
        }

        // The membership fields arrive after the page is shown, and the picture changes while it is shown, so they notify.
        [JsonProperty("package"), WovenProperty]
        public string Package
        {
            get => _package;
            set => Set(ref _package, value, nameof(Package));
        }

        [JsonProperty("period_start"), WovenProperty]
        public DateTimeOffset? PeriodStart
        {
            get => _periodStart;
            set => Set(ref _periodStart, value, nameof(PeriodStart), nameof(PeriodStartString));
        }

        [JsonProperty("period_end"), WovenProperty]
        public DateTimeOffset? PeriodEnd
        {
            get => _periodEnd;
            set => Set(ref _periodEnd, value, nameof(PeriodEnd), nameof(PeriodEndString));
        }

        [JsonProperty("sub_status"), WovenProperty]
        public string SubStatus
        {
            get => _subStatus;
            set => Set(ref _subStatus, value, nameof(SubStatus));
        }

        [Ignored, JsonIgnore]
        public string PeriodStartString => PeriodStart?.LocalDateTime.ToString("d");

        [Ignored, JsonIgnore]
        public string PeriodEndString => PeriodEnd?.LocalDateTime.ToString("d");

        private void Set<T>(ref T field, T value, params string[] changed)
        {
            field = value;
            foreach (var name in changed)
                RaisePropertyChanged(name);
        }
    }
}
