/*
 * Builds the app's web endpoints as strings from two roots, BaseUrl and ApiUrl, each read from an
 * environment variable with a fixed fallback when the variable is unset. Each path is joined onto
 * its root once, when the type is initialized, so changing the variables afterwards has no effect.
 * Entries with {0} and {1} are templates for string.Format, and entries ending in = expect the
 * caller to append a value. The last few entries are fixed store, support and document links that
 * use neither root.
 */
namespace QuataNia.Common.Enums
{
    public static class Urls
    {
        /// <summary>
        /// GetEnvironmentVariable returns null for an unset variable, and ?? replaces that null
        /// with the fallback.
        /// </summary>
        public static readonly string BaseUrl = System.Environment.GetEnvironmentVariable("QUATANIA_BASE_URL") ?? "https://www.google.de/";

        public static readonly string ApiUrl = System.Environment.GetEnvironmentVariable("QUATANIA_API_URL") ?? "https://www.google.de/";

        /// <summary>
        /// Static initializers run in textual order, so BaseUrl and ApiUrl must stay above every
        /// field that uses them; if moved below, they would still be null here and the path would
        /// lose its root.
        /// </summary>
        public static readonly string LoginPath = BaseUrl + "/wp-json/jwt-auth/v1/token";

        public static readonly string ValidateTokenPath = BaseUrl + "/wp-json/jwt-auth/v1/token/validate";

        /// <summary>
        /// For example, string.Format(FinishProgramFormat, 42) yields BaseUrl followed by
        /// /wp-json/sense/v1/program/42/finish.
        /// </summary>
        public static readonly string FinishProgramFormat = BaseUrl + "/wp-json/sense/v1/program/{0}/finish";

        public static readonly string GetExerciseForModule = BaseUrl + "/wp-json/wp/v2/exercise?module=";

        public static readonly string StoreNewTrainingProgram = BaseUrl + "/wp-json/sense/v1/program/";

        public static readonly string RateExerciseFormat = BaseUrl + "/wp-json/sense/v1/exercise/{0}/rate";

        public static readonly string RateExerciseFormatTest = ApiUrl + "exercise/{0}/rate";

        public static readonly string FinishWeekProgram = ApiUrl + "/program/finish";

        public static readonly string UserStatisticsPath = ApiUrl + "/user/stats";

        public static readonly string GetProgramPath = ApiUrl + "/program";

        public static readonly string GetTrainingProgramById = ApiUrl + "/program/";

        public static readonly string GetAllExercises = ApiUrl + "/exercise";

        public static readonly string GetAllModules = ApiUrl + "/program/all";

        public static readonly string AppVersion = ApiUrl + "/app";

        public static readonly string UserProfilePath = ApiUrl + "/user/me";

        public static readonly string DeleteProfilePicturePath = ApiUrl + "/user/me?action=delete_profile_picture";

        public static readonly string UserProfilePathWithId = ApiUrl + "/user/{0}";

        public static readonly string UserRewardsPath = ApiUrl + "/user/{0}/rewards";

        public static readonly string OfficeCoachPath = ApiUrl + "/user/{0}/office_coach";

        public static readonly string CommunityFeed = ApiUrl + "/feed";

        /// <summary>
        /// Takes the device name as {0} and the type as {1}; this class does no escaping, so the
        /// caller must supply text that is ready for a query string.
        /// </summary>
        public static readonly string GetDevice = ApiUrl + "/device?name={0}&type={1}";

        public static readonly string GetDevices = ApiUrl + "/device";

        public static readonly string UserDevice = ApiUrl + "/user/{0}/device";

        public static readonly string FriendlistPath = ApiUrl + "/user/{0}/friends";

        public static readonly string SearchFriendsPath = ApiUrl + "/user?name={0}";

        public static readonly string AddFriendPath = ApiUrl + "/user/{0}/friends/{1}";

        public static readonly string DeleteFriendPath = ApiUrl + "/user/{0}/friends/{1}?action=delete";

        public static readonly string PrivacyPath = ApiUrl + "/user/{0}/privacy";

        public static readonly string FirmwarePath = ApiUrl + "/firmware";

        public static readonly string UpdateRequiredPath = ApiUrl + "/is_update_required/{0}";

        public static readonly string SendEvent = ApiUrl + "/event";

        public static readonly string GetEventLogs = ApiUrl + "/statistic/GetDataForLastWeek/{0}/{1}";

        public static readonly string UnregisterDevice = ApiUrl + "/user/{0}/device/{1}/unregister";

        //OnboardingToturial
        public static readonly string GetOndoardingDetails = ApiUrl + "/user/{0}/onboarding?category={1}";

        public static readonly string GetOndoardingCategory = ApiUrl + "user/me/onboarding?category={0}";

        public static readonly string UpdateOnboardingCategory = ApiUrl + "/user/{0}/onboarding";

        /// <summary>
        /// Ends in id=, so the caller must append an identifier.
        /// </summary>
        public static readonly string AndroidMarketPlaceUrl = "https://play.google.com/store/apps/details?id=";

        public static readonly string AppleStoreUrl = "https://apps.apple.com/app/sample-app/id0000000000";

        public static readonly string SupportEmail = "support@vendor.example";

        public static readonly string PrivacyPolicy = "https://vendor.example/legal/privacy.pdf";

        /// <summary>
        /// Reads the base variable itself rather than BaseUrl, so its fallback root differs from
        /// BaseUrl's.
        /// </summary>
        public static readonly string UserManual = (System.Environment.GetEnvironmentVariable("QUATANIA_BASE_URL") ?? "https://vendor.example/") + "uploads/manual.pdf";

        public static readonly string Faq = "https://support.vendor.example/servicedesk/customer/portals";

        public static readonly string OrderClip = "https://vendor.example/produkt/clip/";
    }
}
