/*
 * Wraps the backend's REST endpoints behind INetworkService. Each public method builds a path from
 * Urls, with "me" in the user slot and parameters URL-encoded, and hands it to a small set of
 * private helpers. Exchange is the one place an API request is sent, and it returns the raw status
 * and body. Send keeps the body only below 300, Call turns it into the wanted type, Authorised
 * maps the status to a LoginCode, and DeviceStatus reads a "status" field whatever the status
 * code. One shared HttpClient and one set of JSON settings serve every call, and files come
 * through Download, which buffers the whole body in memory, and Store, which hands that stream to
 * IFileService.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reactive.Subjects;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using QuataNia.Common.Enums;
using QuataNia.Enums;
using QuataNia.Model;
using QuataNia.Model.ClipOnboarding;
using QuataNia.Model.Community;
using QuataNia.Model.Friendslist;
using QuataNia.Model.Privacy;
using QuataNia.Services.Impl.Statistic;
using QuataNia.Services.Interfaces;
using Realms;

namespace QuataNia.Services.Impl
{
    /// <summary>
    /// The backend's REST calls (Urls), JSON through Newtonsoft.Json, authorised with the stored token
    /// unless a call passes its own. A failed call (no connection, an error status, an answer that
    /// does not parse) is logged and gives null, false or an empty size; Login and GetUserProfile
    /// tell Unauthorized (401/403) from Unknown. User routes name the user "me".
    /// </summary>
    public class NetworkService : INetworkService
    {
        /// <summary>
        /// Fills the user slot of the format paths in Urls, so no user id has to be known here.
        /// </summary>
        private const string Me = "me";

        /// <summary>
        /// Shared by every instance and call; the 30-second limit surfaces as
        /// TaskCanceledException, which Exchange and Download catch and log.
        /// </summary>
        private static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        // Enums travel snake_case ("connect_clip"); the Realm bookkeeping of a model is not data.
        private static readonly JsonSerializerSettings JsonSettings = new JsonSerializerSettings
        {
            ContractResolver = new ModelContractResolver(),
            Converters = { new StringEnumConverter(new SnakeCaseNamingStrategy()) },
            NullValueHandling = NullValueHandling.Ignore
        };

        /// <summary>
        /// Supplies the bearer token whenever a call passes null as its token.
        /// </summary>
        private readonly IUserSecurityStore _userSecurityStore;
        private readonly IFileService _fileService;
        private readonly ILogger _logger;
        /// <summary>
        /// Read only by SendBleEventLog, which returns false instead of failing when this is null.
        /// </summary>
        private readonly IDataService _dataService;

        public NetworkService(IUserSecurityStore userSecurityStore, IFileService fileService, ILogger logger, IDataService dataService)
        {
            _dataService = dataService;
            _userSecurityStore = userSecurityStore;
            _fileService = fileService;
            _logger = logger;
        }

        #region Account

        public async Task<Tuple<LoginCode, Profile>> Login(string userName, string password)
        {
            // Null credentials go out as empty fields rather than failing while the form is built.
            var form = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                { "username", userName ?? string.Empty },
                { "password", password ?? string.Empty }
            });
            // An empty token, unlike null, keeps Exchange from adding the stored token, so a login
            // never carries an earlier session's Authorization header.
            var (code, profile) = await Authorised<Profile>(HttpMethod.Post, Urls.LoginPath, form, string.Empty);
            return Tuple.Create(code, profile);
        }

        /// <summary>
        /// Any 2xx answer counts as valid, whatever its body; a refused or unreachable call gives
        /// false.
        /// </summary>
        public async Task<bool> ValidateToken(string token) =>
            await Send(HttpMethod.Post, Urls.ValidateTokenPath, null, token) != null;

        public async Task<Tuple<LoginCode, UserProfile>> GetUserProfile()
        {
            // A null token takes the stored one, so a 401 or 403 here means the stored token is
            // refused.
            var (code, profile) = await Authorised<UserProfile>(HttpMethod.Get, Urls.UserProfilePath, null, null);
            return Tuple.Create(code, profile);
        }

        public Task<UserProfile> SendUserProfile(UserProfile userProfile) =>
            Call<UserProfile>(HttpMethod.Post, Urls.UserProfilePath, userProfile);

        /// <summary>
        /// Same path as SendUserProfile; the multipart content is sent unchanged because Call
        /// passes any HttpContent straight through.
        /// </summary>
        public Task<UserProfile> UploadUserProfilePicture(MultipartFormDataContent formContent) =>
            Call<UserProfile>(HttpMethod.Post, Urls.UserProfilePath, formContent);

        public Task<UserProfile> DeleteProfilePicture() => Call<UserProfile>(HttpMethod.Post, Urls.DeleteProfilePicturePath);

        public Task<AppVersion> GetMinAppVersion(string token) => Call<AppVersion>(HttpMethod.Get, Urls.AppVersion, token: token);

        public Task<UserStatistics> GetUserStatistics() => Call<UserStatistics>(HttpMethod.Get, Urls.UserStatisticsPath);

        public Task<List<UserReward>> GetUserRewards() =>
            Call<List<UserReward>>(HttpMethod.Get, string.Format(Urls.UserRewardsPath, Me));

        public Task<OfficeCoach> GetOfficeCoach() => Call<OfficeCoach>(HttpMethod.Get, string.Format(Urls.OfficeCoachPath, Me));

        #endregion

        #region Programs and exercises

        public Task<List<Program>> GetProgram(string token) => Call<List<Program>>(HttpMethod.Get, Urls.GetProgramPath, token: token);

        /// <summary>
        /// The anonymous object's member name is the wire field name; JsonSettings renames only
        /// enums, so number_of_programs goes out as written.
        /// </summary>
        public async Task<bool> FinishWeekProgram(string token, int NumberOfPrograms) =>
            await Send(HttpMethod.Post, Urls.FinishWeekProgram, Json(new { number_of_programs = NumberOfPrograms }), token) != null;

        /// <summary>
        /// The id is appended with no separator, so the Urls constant must end exactly where the id
        /// begins.
        /// </summary>
        public Task<Program> GetTrainingProgramById(int programId, string token) =>
            Call<Program>(HttpMethod.Get, Urls.GetTrainingProgramById + programId, token: token);

        public async Task<bool> FinishProgram(int programId, string token) =>
            await Send(HttpMethod.Post, string.Format(Urls.FinishProgramFormat, programId), null, token) != null;

        public Task<List<Exercis>> GetExerciseForModule(int moduleId) =>
            Call<List<Exercis>>(HttpMethod.Get, Urls.GetExerciseForModule + moduleId);

        public Task<List<Category>> GetAllModules() => Call<List<Category>>(HttpMethod.Get, Urls.GetAllModules);

        public Task<Program> StoreNewTrainingProgram(string token, Program program) =>
            Call<Program>(HttpMethod.Post, Urls.StoreNewTrainingProgram, program, token);

        /// <summary>
        /// The rate string goes out as given and start_at in Newtonsoft's default ISO 8601 date
        /// format.
        /// </summary>
        public async Task<bool> RateExercise(int exerciseId, int moduleId, int programId, string rate, DateTime startAt, int userDuration, int exerciseDuration) =>
            await Send(HttpMethod.Post, string.Format(Urls.RateExerciseFormat, exerciseId), Json(new
            {
                module_id = moduleId,
                program_id = programId,
                rate,
                start_at = startAt,
                user_duration = userDuration,
                exercise_duration = exerciseDuration
            })) != null;

        /// <summary>
        /// rating is an ExerciseRate, so the StringEnumConverter sends it as its snake_case name
        /// rather than a number.
        /// </summary>
        public async Task<bool> SendStatistic(int exerciseId, ExerciseRate rating, int exerciseDuration) =>
            await Send(HttpMethod.Post, string.Format(Urls.RateExerciseFormatTest, exerciseId),
                Json(new { rating, exercise_duration = exerciseDuration })) != null;

        public Task<List<Exercis>> GetAllExercises(string token) => Call<List<Exercis>>(HttpMethod.Get, Urls.GetAllExercises, token: token);

        /// <summary>
        /// Same endpoint as GetAllExercises, read into a lighter item type with the stored token.
        /// </summary>
        public Task<List<ExerciseListItem>> GetExerciseList() => Call<List<ExerciseListItem>>(HttpMethod.Get, Urls.GetAllExercises);

        /// <summary>
        /// Call&lt;string&gt; skips JSON reading in Parse, so the caller gets the body text exactly
        /// as the server wrote it.
        /// </summary>
        public Task<string> GetExercisesDataSize(string token) => Call<string>(HttpMethod.Get, Urls.GetAllExercises + "/size", token: token);

        #endregion

        #region Files

        /// <summary>
        /// Keeps the video in the file store under its URL.
        /// </summary>
        public Task<bool> DownloadVideo(string token, string url) => Store(url);

        /// <summary>
        /// Returns the whole body in a MemoryStream, or null on failure; the caller owns and
        /// disposes it.
        /// </summary>
        public Task<Stream> DownloadVideo(string url) => Download(url);

        public Task<Stream> DownloadThumbnail(string url) => Download(url);

        /// <summary>
        /// Keeps the firmware image in the file store under its URL. onProgress is the updater's
        /// to fill: the download itself has no state of its own to tell.
        /// </summary>
        public Task<bool> DownloadFirmware(string url, Subject<OADState> onProgress) => Store(url);

        #endregion

        #region Community

        /// <summary>
        /// Each item is a post, a reward or a program day, as its "type" says.
        /// </summary>
        public async Task<List<IFeedItem>> GetCommunityFeed(int feedItemsCount, DateTime? afterDateUtc = null)
        {
            // afterDateUtc is converted to UTC and written in round-trip format, then URL-encoded
            // because that text contains ':' characters.
            var url = $"{Urls.CommunityFeed}?count={feedItemsCount}";
            if (afterDateUtc.HasValue)
                url += "&afterDateUtc=" + WebUtility.UrlEncode(afterDateUtc.Value.ToUniversalTime().ToString("o"));

            // Read as raw JObjects first, so that each item can be given its type from its own
            // "type" field.
            var items = await Call<List<JObject>>(HttpMethod.Get, url);
            // Any other "type", a missing one included, becomes a FeedPost; items are read with
            // the same JsonSettings as Call, and a failed call gives null rather than an empty
            // list.
            return items?.Select(item => (IFeedItem)item.ToObject(
                    (string)item["type"] switch { "reward" => typeof(FeedReward), "program" => typeof(FeedProgram), _ => typeof(FeedPost) },
                    JsonSerializer.Create(JsonSettings)))
                .ToList();
        }

        public Task<Friendlist> GetFriendlist() => Call<Friendlist>(HttpMethod.Get, string.Format(Urls.FriendlistPath, Me));

        /// <summary>
        /// WebUtility.UrlEncode gives null for a null term, which string.Format writes as an empty
        /// slot.
        /// </summary>
        public Task<List<FriendsSearchResult>> GetFriendsSearchResult(string searchParam) =>
            Call<List<FriendsSearchResult>>(HttpMethod.Get, string.Format(Urls.SearchFriendsPath, WebUtility.UrlEncode(searchParam)));

        public Task<Friendlist> RequestOrAcceptFriend(int friendId) =>
            Call<Friendlist>(HttpMethod.Post, string.Format(Urls.AddFriendPath, Me, friendId));

        public Task<Friendlist> DeleteOrDeclineFriend(int friendId) =>
            Call<Friendlist>(HttpMethod.Post, string.Format(Urls.DeleteFriendPath, Me, friendId));

        public Task<List<PrivacySettings>> GetUserPrivacySettings() =>
            Call<List<PrivacySettings>>(HttpMethod.Get, string.Format(Urls.PrivacyPath, Me));

        /// <summary>
        /// Posts a single setting and gets back the full list of settings.
        /// </summary>
        public Task<List<PrivacySettings>> SetUserPrivacySettings(PrivacySettings privacySettings) =>
            Call<List<PrivacySettings>>(HttpMethod.Post, string.Format(Urls.PrivacyPath, Me), privacySettings);

        #endregion

        #region Devices and firmware

        /// <summary>
        /// A null deviceType encodes to null and fills its slot with an empty string.
        /// </summary>
        public Task<DeviceInfo> GetDeviceByName(string deviceName, string deviceType = null) =>
            Call<DeviceInfo>(HttpMethod.Get, string.Format(Urls.GetDevice, WebUtility.UrlEncode(deviceName), WebUtility.UrlEncode(deviceType)));

        public Task<List<DeviceInfo>> GetAllDevices() => Call<List<DeviceInfo>>(HttpMethod.Get, Urls.GetDevices);

        /// <summary>
        /// As with the exercise size, the size comes back as the raw body text.
        /// </summary>
        public Task<string> GetDevicesDataSize(string token) => Call<string>(HttpMethod.Get, Urls.GetDevices + "/size", token: token);

        /// <summary>
        /// The stored timestamp is URL-encoded into the query, since round-trip timestamps contain
        /// ':' and can contain '+'.
        /// </summary>
        public Task<Dictionary<CachedDataType, bool>> IsCachedDataUpdateRequired(string cachedDataTimeStamp) =>
            Call<Dictionary<CachedDataType, bool>>(HttpMethod.Get,
                Urls.ApiUrl + "/is_cached_data_update_required?timestamp=" + WebUtility.UrlEncode(cachedDataTimeStamp));

        /// <summary>
        /// The server answers a refusal (already registered to another user) with its status too.
        /// </summary>
        public Task<RegisterDeviceServerStatus> RegisterDevice(string deviceId, string firmwareVersion) =>
            DeviceStatus(string.Format(Urls.UserDevice, Me), Json(new { device_id = deviceId, firmware_version = firmwareVersion }));

        /// <summary>
        /// Uses the same status-reading path as RegisterDevice, posting with no body.
        /// </summary>
        public Task<RegisterDeviceServerStatus> UnregisterDevice(string deviceId) =>
            DeviceStatus(string.Format(Urls.UnregisterDevice, Me, WebUtility.UrlEncode(deviceId)), null);

        /// <summary>
        /// Null when the call fails, not an empty list.
        /// </summary>
        public async Task<IList<DeviceInfo>> GetUserDevices() =>
            await Call<List<DeviceInfo>>(HttpMethod.Get, string.Format(Urls.UserDevice, Me));

        /// <summary>
        /// True when the server has a newer firmware for the clip.
        /// </summary>
        public async Task<bool> CheckLatestFirmware(string deviceSerial, string firmwareVersion = null)
        {
            var url = string.Format(Urls.UpdateRequiredPath, WebUtility.UrlEncode(deviceSerial));
            // The version is added to the query only when given; without it, only the serial is
            // sent.
            if (firmwareVersion != null)
                url += "?firmware_version=" + WebUtility.UrlEncode(firmwareVersion);
            var answer = await Call<JObject>(HttpMethod.Get, url);
            // A failed call and a missing or null update_required both give false.
            return answer?.Value<bool?>("update_required") == true;
        }

        public Task<FirmwareInfo> GetLatestFirmware() => Call<FirmwareInfo>(HttpMethod.Get, Urls.FirmwarePath);

        /// <summary>
        /// Posts the kept event-log entries the backend does not have yet (BackgroundService keeps them) to
        /// Urls.SendEvent and marks them sent; true when none is left to send.
        /// </summary>
        public async Task<bool> SendBleEventLog()
        {
            // A null data service or realm leaves pending null, which returns false below.
            var realm = _dataService?.GetInstance();
            // Materialised with ToList so that the same objects can be posted and then marked sent
            // in the write below.
            var pending = realm?.All<StatisticItemTenMinuteRawEntry>().Where(e => !e.IsSent).ToList();
            // An empty list returns true because nothing is left to send; null returns false.
            if (pending == null || pending.Count == 0)
                return pending != null;
            // Entries are marked only after a 2xx answer, so a failed post leaves all of them
            // pending for the next call.
            if (await Send(HttpMethod.Post, Urls.SendEvent, Json(pending)) == null)
                return false;
            // One write transaction marks the whole batch that was posted.
            realm.Write(() => pending.ForEach(e => e.IsSent = true));
            return true;
        }

        /// <summary>
        /// The date goes out as yyyy-MM-dd with the time of day dropped; the answer is returned as
        /// text.
        /// </summary>
        public Task<string> GetEventLogs(DateTime dateTime, int daysToRequest) =>
            Call<string>(HttpMethod.Get, string.Format(Urls.GetEventLogs, dateTime.ToString("yyyy-MM-dd"), daysToRequest));

        #endregion

        #region Onboarding

        /// <summary>
        /// A null category encodes to null and leaves its slot empty.
        /// </summary>
        public Task<IEnumerable<OnboardingCategory>> GetOnboardingDetails(string category = null) =>
            Call<IEnumerable<OnboardingCategory>>(HttpMethod.Get,
                string.Format(Urls.GetOndoardingDetails, Me, WebUtility.UrlEncode(category)));

        /// <summary>
        /// For example, OndoardingCategoryType.Basics goes into the path as basics, the same
        /// snake_case name the JSON converter uses.
        /// </summary>
        public Task<IEnumerable<OnboardingCategory>> GetOnboardingCategory(OndoardingCategoryType category) =>
            Call<IEnumerable<OnboardingCategory>>(HttpMethod.Get, string.Format(Urls.GetOndoardingCategory, WireName(category)));

        /// <summary>
        /// The enums in the anonymous body go out as snake_case names through the
        /// StringEnumConverter.
        /// </summary>
        public Task<IEnumerable<OnboardingCategory>> UpdateOnboarding(OndoardingCategoryType category, OnboardingStatus status) =>
            Call<IEnumerable<OnboardingCategory>>(HttpMethod.Post, string.Format(Urls.UpdateOnboardingCategory, Me),
                new { category, status });

        #endregion

        #region HTTP

        /// <summary>
        /// Sends the request and returns the answer's text, or null for an error status or no
        /// answer. token: null takes the stored one, empty sends none.
        /// </summary>
        private async Task<string> Send(HttpMethod method, string url, HttpContent content = null, string token = null)
        {
            var (status, text) = await Exchange(method, url, content, token);
            // Statuses of 300 and above, and a transport failure (no status), give null; a 2xx
            // with an empty body gives an empty string, which callers that compare with null count
            // as success.
            return status.HasValue && (int)status.Value < 300 ? text : null;
        }

        /// <summary>
        /// Returns the body even for error statuses, so Authorised and DeviceStatus can read
        /// refusals; only a caught transport failure gives (null, null).
        /// </summary>
        private async Task<(HttpStatusCode?, string)> Exchange(HttpMethod method, string url, HttpContent content, string token)
        {
            try
            {
                // Disposing the request also disposes its content, so each HttpContent passed in
                // serves only one request.
                using (var request = new HttpRequestMessage(method, url) { Content = content })
                {
                    // Null falls back to the stored token; an empty string sends no Authorization
                    // header at all.
                    token = token ?? _userSecurityStore.Token;
                    if (!string.IsNullOrEmpty(token))
                        request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);

                    using (var response = await Client.SendAsync(request))
                    {
                        // The body is read for error statuses too, for the callers of Exchange
                        // that read refusals.
                        var text = await response.Content.ReadAsStringAsync();
                        // Only the method, URL and status code are logged, not the body.
                        if (!response.IsSuccessStatusCode)
                            _logger.Warn("{0} {1}: {2}", method, url, (int)response.StatusCode);
                        return (response.StatusCode, text);
                    }
                }
            }
            catch (Exception ex) when (ex is HttpRequestException || ex is TaskCanceledException || ex is UriFormatException)
            {
                // Timeouts arrive as TaskCanceledException and a malformed URL as
                // UriFormatException; any other exception type reaches the caller.
                _logger.Error("{0} {1}: {2}", method, url, ex.Message);
                return (null, null);
            }
        }

        /// <summary>
        /// Sends body as JSON (or as it is when it is already content) and reads the answer as T.
        /// </summary>
        private async Task<T> Call<T>(HttpMethod method, string url, object body = null, string token = null) where T : class
        {
            // An HttpContent body is sent unchanged, any other non-null object is serialized by
            // Json, and null sends no content.
            var text = await Send(method, url, body as HttpContent ?? (body == null ? null : Json(body)), token);
            // A failed Send gives null without parsing; Parse can still give null when the body is
            // not valid JSON for T.
            return text == null ? null : Parse<T>(url, text);
        }

        private async Task<(LoginCode, T)> Authorised<T>(HttpMethod method, string url, HttpContent content, string token) where T : class
        {
            var (status, text) = await Exchange(method, url, content, token);
            // Checked first, so a refused token reads as Unauthorized and its body is never
            // parsed.
            if (status == HttpStatusCode.Unauthorized || status == HttpStatusCode.Forbidden)
                return (LoginCode.Unauthorized, null);

            // Only exactly 200 is parsed: 201 or 204, a transport failure (null status) and an
            // unparseable body all end as Unknown.
            var result = status == HttpStatusCode.OK ? Parse<T>(url, text) : null;
            return (result == null ? LoginCode.Unknown : LoginCode.OK, result);
        }

        private async Task<RegisterDeviceServerStatus> DeviceStatus(string url, HttpContent content)
        {
            // The status code is ignored, because the body's "status" is read for success and
            // refusal alike.
            var (_, text) = await Exchange(HttpMethod.Post, url, content, null);
            var status = text == null ? null : Parse<JObject>(url, text)?["status"];
            // Unlike the other calls, a missing status throws to the caller instead of returning
            // null.
            if (status == null)
                throw new HttpRequestException($"No device status from {url}");
            // The value is converted with the same snake_case enum naming as the requests use.
            return status.ToObject<RegisterDeviceServerStatus>(JsonSerializer.Create(JsonSettings));
        }

        private T Parse<T>(string url, string text) where T : class
        {
            // For string, the body is handed back as it is, with no JSON reading.
            if (typeof(T) == typeof(string))
                return (T)(object)text;
            try
            {
                // With NullValueHandling.Ignore, a JSON null leaves the model property at its
                // default.
                return JsonConvert.DeserializeObject<T>(text, JsonSettings);
            }
            catch (JsonException ex)
            {
                // Only JsonException is caught; the URL is logged to show which call failed.
                _logger.Error("{0}: {1}", url, ex.Message);
                return null;
            }
        }

        private async Task<Stream> Download(string url)
        {
            try
            {
                // The whole body is read into memory first, so the 30-second timeout covers the
                // full transfer.
                var bytes = await Client.GetByteArrayAsync(url);
                // A new MemoryStream over the array starts at position 0, ready for the reader.
                return new MemoryStream(bytes);
            }
            catch (Exception ex) when (ex is HttpRequestException || ex is TaskCanceledException || ex is UriFormatException)
            {
                _logger.Error("GET {0}: {1}", url, ex.Message);
                return null;
            }
        }

        private async Task<bool> Store(string url)
        {
            // using accepts a null stream, and the stream is disposed once StoreFile returns.
            using (var stream = await Download(url))
            {
                if (stream == null)
                    return false;
                // The URL is the key the file store files the content under.
                return _fileService.StoreFile(stream, url);
            }
        }

        /// <summary>
        /// UTF-8 JSON with content type application/json, serialized with the shared settings.
        /// </summary>
        private static StringContent Json(object body) =>
            new StringContent(JsonConvert.SerializeObject(body, JsonSettings), Encoding.UTF8, "application/json");

        /// <summary>
        /// Serializing a lone enum gives a quoted string, such as "basics" in quotes for
        /// OndoardingCategoryType.Basics; Trim strips the quotes to leave basics.
        /// </summary>
        private static string WireName(Enum value) => JsonConvert.SerializeObject(value, JsonSettings).Trim('"');

        private class ModelContractResolver : DefaultContractResolver
        {
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var property = base.CreateProperty(member, memberSerialization);
                // Only properties declared on RealmObject itself are ignored; everything a model
                // declares still goes into and comes out of the JSON.
                property.Ignored |= member.DeclaringType == typeof(RealmObject);
                return property;
            }
        }

        #endregion
    }
}
