using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Plugin.Settings;
using QuataNia.Common.Enums;
using QuataNia.Enums;
using QuataNia.Model;
using QuataNia.Services.Interfaces;

namespace QuataNia.Services.Impl
{
    /// <summary>
    /// The signed-in user: the token in IUserSecurityStore, the profile in Realm (one UserProfile),
    /// and in the settings store whether the onboarding is done and which app version ran last.
    /// Being logged in is having a token; the server is asked only when the token is used.
    /// </summary>
    public class UserManagement : IUserManagement
    {
        private const string OnboardingCompletedKey = "IsOnboardingCompleted";
        private const string LocalAppVersionKey = "LocalAppVersion";

        private readonly INetworkService _networkService;
        private readonly IUserSecurityStore _userSecurityStore;
        private readonly IDataService _dataService;
        private readonly IApplicationInfo _applicationInfo;
        private readonly IFileService _fileService;

        public UserManagement(INetworkService networkService, IUserSecurityStore userSecurityStore, IDataService dataService,
            IApplicationInfo applicationInfo, IFileService fileService)
        {
            _networkService = networkService;
            _userSecurityStore = userSecurityStore;
            _dataService = dataService;
            _applicationInfo = applicationInfo;
            _fileService = fileService;
            // After a restart the profile is the one stored.
            UserProfile = dataService.GetInstance().All<UserProfile>().FirstOrDefault();
        }

        public UserProfile UserProfile { get; set; }

        /// <summary>
        /// Keeps the token, then loads the profile and the onboarding state; a login whose profile
        /// cannot be loaded is not kept.
        /// </summary>
        public async Task<LoginCode> Login(string userName, string password)
        {
            var (code, profile) = await _networkService.Login(userName, password);
            if (code != LoginCode.OK)
                return code;

            await _userSecurityStore.StoreAccountData(userName, password, profile.Token);
            return await LoadUser();
        }

        /// <summary>
        /// Logs in with a token the web view received (after registering).
        /// </summary>
        public async Task<bool> GetProfile(string token)
        {
            await _userSecurityStore.StoreAccountData(null, null, token);
            return await LoadUser() == LoginCode.OK;
        }

        public bool IsLogged() => !string.IsNullOrEmpty(_userSecurityStore.Token);

        public Task<bool> Logout()
        {
            _userSecurityStore.DeleteAccountData();
            CrossSettings.Current.AddOrUpdateValue(OnboardingCompletedKey, false);
            _dataService.DropUserCache();
            UserProfile = null;
            return Task.FromResult(true);
        }

        /// <summary>
        /// True when the server asks for a newer app than this one; unknown versions ask for
        /// nothing.
        /// </summary>
        public async Task<bool> NeedUpdate()
        {
            var minVersion = await _networkService.GetMinAppVersion(_userSecurityStore.Token);
            return Version.TryParse(minVersion?.MinVersion, out var min)
                && Version.TryParse(_applicationInfo.GetAppVersion(), out var current)
                && current < min;
        }

        public async Task<Tuple<LoginCode, UserProfile>> GetUserProfile()
        {
            var result = await _networkService.GetUserProfile();
            if (result.Item1 == LoginCode.OK)
            {
                Keep(result.Item2);
                // The picture comes with the profile (the profile page counts on it): fetched when it is not on the phone.
                if (!File.Exists(UserProfile.ProfileImagePath))
                    await GetProfilePicture();
            }
            return result;
        }

        public async Task SendUserProfile() => Keep(await _networkService.SendUserProfile(UserProfile));

        public bool IsLocalAppVersionUpdated() =>
            CrossSettings.Current.GetValueOrDefault<string>(LocalAppVersionKey, null) == _applicationInfo.GetAppVersion();

        public void SetLocalAppVersion() => CrossSettings.Current.AddOrUpdateValue(LocalAppVersionKey, _applicationInfo.GetAppVersion());

        public async Task UploadProfilePicture(byte[] imageArray)
        {
            var form = new MultipartFormDataContent { { new ByteArrayContent(imageArray), "file", "profile_picture.jpg" } };
            var profile = await _networkService.UploadUserProfilePicture(form);
            // Only the picture is taken from the answer: the stored profile is the one the profile page edits,
            // and its edits are sent when the page is left.
            if (profile != null)
                _dataService.GetInstance().Write(() => UserProfile.ProfilePicture = profile.ProfilePicture);
            // The new picture is kept locally too, so the profile shows it (and offers to delete it).
            await GetProfilePicture();
        }

        public async Task DeleteProfilePicture()
        {
            // As with an upload, the stored profile (the one the page edits) stays; it no longer has a picture.
            if (await _networkService.DeleteProfilePicture() != null)
                _dataService.GetInstance().Write(() => (UserProfile.ProfilePicture, UserProfile.ProfileImagePath) = (null, null));
        }

        public Task SetOnboardingCompleted()
        {
            CrossSettings.Current.AddOrUpdateValue(OnboardingCompletedKey, true);
            return Task.CompletedTask;
        }

        public bool IsOnboardingCompleted() => CrossSettings.Current.GetValueOrDefault(OnboardingCompletedKey, false);

        /// <summary>
        /// Keeps the profile picture in the file store and points the profile at it.
        /// </summary>
        public async Task<bool> GetProfilePicture()
        {
            var url = UserProfile?.ProfilePicture;
            if (string.IsNullOrEmpty(url))
                return false;

            using (var stream = await _networkService.DownloadThumbnail(url))
            {
                if (stream == null || !_fileService.StoreFile(stream, url))
                    return false;
            }
            var realm = _dataService.GetInstance();
            realm.Write(() => UserProfile.ProfileImagePath = _fileService.ReturnFilePath(_fileService.GetFilePath(url)));
            return true;
        }

        /// <summary>
        /// With the stored token: the profile into Realm, and the onboarding counts as done once
        /// its basics are completed or skipped (as the onboarding pages leave it). A token the
        /// server refuses is dropped.
        /// </summary>
        private async Task<LoginCode> LoadUser()
        {
            var (code, _) = await GetUserProfile();
            if (code != LoginCode.OK)
            {
                _userSecurityStore.DeleteAccountData();
                return code;
            }

            var basics = (await _networkService.GetOnboardingDetails())?.FirstOrDefault(c => c.Category == OndoardingCategoryType.Basics);
            CrossSettings.Current.AddOrUpdateValue(OnboardingCompletedKey,
                basics?.Status == OnboardingStatus.Completed || basics?.Status == OnboardingStatus.Skipped);
            return code;
        }

        /// <summary>
        /// The profile the server answered becomes the one stored; no answer keeps the old one. The local
        /// picture file stays the profile's while the server names the same picture.
        /// </summary>
        private void Keep(UserProfile profile)
        {
            if (profile == null)
                return;

            profile.ProfileImagePath = profile.ProfilePicture == UserProfile?.ProfilePicture ? UserProfile?.ProfileImagePath : null;
            var realm = _dataService.GetInstance();
            realm.Write(() =>
            {
                realm.RemoveAll<UserProfile>();
                realm.Add(profile);
            });
            UserProfile = profile;
        }
    }
}
