/*
 * Contract for the app's server calls, all asynchronous. It covers login and tokens, training
 * programs, exercises and categories, statistics, profile and pictures, community feed, friends,
 * privacy, devices and firmware, onboarding and event logs. Some methods take a token argument and
 * others do not. Results are parsed models, bools for success, or raw Streams for downloaded
 * media. Login and GetUserProfile both pair a LoginCode with their result in a Tuple.
 */
using QuataNia.Common.Enums;
using QuataNia.Model;
using QuataNia.Model.ClipOnboarding;
using QuataNia.Model.Friendslist;
using QuataNia.Model.Privacy;
using OnboardingCategory= QuataNia.Model.ClipOnboarding.OnboardingCategory;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using QuataNia.Enums;

namespace QuataNia.Services.Interfaces
{
    public interface INetworkService
    {
        /// <summary>
        /// Returns the LoginCode together with a Profile, whereas GetUserProfile pairs the
        /// LoginCode with a UserProfile.
        /// </summary>
        Task<Tuple<LoginCode, Profile>> Login(string userName, string password);

        Task<bool> ValidateToken(string token);

        Task<List<Program>> GetProgram(string token);

        Task<AppVersion> GetMinAppVersion(string token);

        Task<bool> FinishWeekProgram(string token, int NumberOfPrograms);

        Task<Program> GetTrainingProgramById(int programId, string token);

        Task<bool> FinishProgram(int programId, string token);

        /// <summary>
        /// DownloadVideo has two overloads: this one takes a token and reports success as a bool,
        /// while the one taking only a url returns the content Stream.
        /// </summary>
        Task<bool> DownloadVideo(string token, string url);

        Task<List<Exercis>> GetExerciseForModule(int moduleId);

        Task<List<Category>> GetAllModules();

        Task<Program> StoreNewTrainingProgram(string token, Program program);

        /// <summary>
        /// The rate is a plain string here, whereas SendStatistic below takes an ExerciseRate.
        /// </summary>
        Task<bool> RateExercise(int exerciseId, int moduleId, int programId, string rate, DateTime startAt, int userDuration, int exerciseDuration);

        Task<List<Exercis>> GetAllExercises(string token);

        /// <summary>
        /// The exercise catalogue of the exercises tab (the same route as GetAllExercises, in its own shape); null on failure.
        /// </summary>
        Task<List<ExerciseListItem>> GetExerciseList();

        Task<System.IO.Stream> DownloadVideo(string url);

        Task<System.IO.Stream> DownloadThumbnail(string url);

        Task<bool> SendStatistic(int exerciseId, ExerciseRate rating, int exerciseDuration);

        Task<UserStatistics> GetUserStatistics();

        Task<Tuple<LoginCode, UserProfile>> GetUserProfile();

        Task<UserProfile> SendUserProfile(UserProfile userProfile);

        /// <summary>
        /// afterDateUtc is optional and defaults to null, so a call may pass only the item count.
        /// </summary>
        Task<List<IFeedItem>> GetCommunityFeed(int feedItemsCount, DateTime? afterDateUtc = null);

        Task<List<UserReward>> GetUserRewards();

        Task<OfficeCoach> GetOfficeCoach();

        /// <summary>
        /// deviceType is optional, and GetAllDevices below returns the full list instead.
        /// </summary>
        Task<DeviceInfo> GetDeviceByName(string deviceName, string deviceType = null);

        Task<List<DeviceInfo>> GetAllDevices();

        Task<Friendlist> GetFriendlist();

        Task<List<FriendsSearchResult>> GetFriendsSearchResult(string searchParam);

        /// <summary>
        /// Both friend actions return the whole Friendlist rather than a status.
        /// </summary>
        Task<Friendlist> RequestOrAcceptFriend(int friendId);

        Task<Friendlist> DeleteOrDeclineFriend(int friendId);

        Task<List<PrivacySettings>> GetUserPrivacySettings();

        /// <summary>
        /// Takes a single PrivacySettings but returns the full list.
        /// </summary>
        Task<List<PrivacySettings>> SetUserPrivacySettings(PrivacySettings privacySettings);

        /// <summary>
        /// Takes prebuilt multipart form content, so building the picture part is left to the
        /// caller.
        /// </summary>
        Task<UserProfile> UploadUserProfilePicture(MultipartFormDataContent formContent);

        Task<UserProfile> DeleteProfilePicture();

        /// <summary>
        /// Both data-size calls return strings, not numbers.
        /// </summary>
        Task<string> GetExercisesDataSize(string token);

        Task<string> GetDevicesDataSize(string token);

        /// <summary>
        /// Takes the cached timestamp as a string and answers with one bool per CachedDataType.
        /// </summary>
        Task<Dictionary<CachedDataType, bool>> IsCachedDataUpdateRequired(string cachedDataTimeStamp);

        Task<RegisterDeviceServerStatus> RegisterDevice(string deviceId, string firmwareVersion);

        Task<IList<DeviceInfo>> GetUserDevices();

        Task<bool> SendBleEventLog();

        Task<bool> CheckLatestFirmware(string deviceSerial, string firmwareVersion = null);

        /// <summary>
        /// The newest clip firmware the server has (version and download address); null when it cannot be asked.
        /// </summary>
        Task<FirmwareInfo> GetLatestFirmware();

        /// <summary>
        /// Reports progress through the passed Subject of OADState; the returned bool only gives
        /// success.
        /// </summary>
        Task<bool> DownloadFirmware(string url, System.Reactive.Subjects.Subject<OADState> onProgress);

        Task<RegisterDeviceServerStatus> UnregisterDevice(string deviceId);

        Task<IEnumerable<OnboardingCategory>> GetOnboardingDetails(string category = null);

        Task<IEnumerable<OnboardingCategory>> GetOnboardingCategory(OndoardingCategoryType category);

        /// <summary>
        /// Returns the onboarding categories as a sequence, like the two getters above.
        /// </summary>
        Task<IEnumerable<OnboardingCategory>> UpdateOnboarding(OndoardingCategoryType category,
                                                               OnboardingStatus status);

        /// <summary>
        /// Takes a start date and a number of days and returns the logs as one string.
        /// </summary>
        Task<string> GetEventLogs(DateTime dateTime, int daysToRequest);
    }
}
