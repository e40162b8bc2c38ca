/*
 * Collects the string keys under which app state is saved and looked up, such as cache flags, the
 * last connected clip, onboarding progress and tutorial choices. A lookup matches the exact
 * string, so the value of each field counts, not its name, and changing a value stops earlier
 * stored data from being found under it. The fields are static readonly, so other assemblies read
 * each value at run time instead of copying it in at build time.
 */
namespace QuataNia.Common.Enums
{
    public static class DataKey
    {
        /// <summary>
        /// Every string value in this class is distinct, so no two fields point at the same stored
        /// entry; a new key must keep that.
        /// </summary>
        public static readonly string Program = "Program";

        public static readonly string VideoUrl = "VideoUrl";

        public static readonly string Module = "Module";

        public static readonly string SelectedCategories = "SelectedCategories";

        /// <summary>
        /// Stored under "UnSelectedModules" although the field names categories; code reading the
        /// saved data must use this exact string.
        /// </summary>
        public static readonly string UnSelectedCategories = "UnSelectedModules";

        public static readonly string Url = "Url";

        public static readonly string Source = "Source";

        public static readonly string IsStartAppDataCached = "IsStartAppDataCached";

        public static readonly string IsDataCached = "IsDataCached";

        public static readonly string IsDevicesDataCached = "IsDevicesDataCached";

        public static readonly string FinishedModules = "FinishedModules";

        public static readonly string Device = "Device";

        public static readonly string DeviceName = "DeviceName";

        public static readonly string Offer = "Offer";

        public static readonly string Friend = "Friend";

        public static readonly string AppMode = "AppMode";

        /// <summary>
        /// The stored key, "CurrentStartPage", differs from the field name.
        /// </summary>
        public static readonly string PageSelectionKey = "CurrentStartPage";

        public static readonly string IsClipLastStatusConnected = "IsClipLastStatusConnected";

        public static readonly string BackToStartPage = "BackToStartPage";

        public static readonly string DataCachedTimeStamp = "DataCachedTimeStamp";

        public static readonly string LastConnectedClipId = "LastConnectedClipId";

        public static readonly string IsUserHaveClip = "IsUserHaveClip";

        public static readonly string DateStampOfLastBackHealthReachedMax = "DateStampOfLastBackHealthReachedMax";

        public static readonly string IsAppOpenedFirstTime = "IsAppOpenedFirstTime";

        public static readonly string ClickableTab = "ClickableTab";

        public static readonly string ClipOnboardingCategory = "ClipOnboardingCategory";

        public static readonly string OnboardingCategoryKey = "OnboardingCategory";

        public static readonly string OnboardingNavigatedFromKey = "OnboardingNavigatedFromKey";

        public static readonly string OnboardingNavigatedFromSignup = "OnboardingNavigatedFromSignup";

        public static readonly string IsAnimateSetupMenu = "IsAnimateSetupMenu";

        public static readonly string IsFirstConnectClip = "IsFirstConnectClip";

        public static readonly string IsOnboardingConnectClip = "IsOnboardingConnectClip";

        /// <summary>
        /// Stored without the leading Is, as "KeyFunctionsOnboardingShowed".
        /// </summary>
        public static readonly string IsKeyFunctionsOnboardingShowed = "KeyFunctionsOnboardingShowed";

        public static readonly string WebViewBackText = "WebViewBackText";

        /// <summary>
        /// Unlike the fields around it, this and OverlaySetupMenuItem are bool values set to true,
        /// not keys.
        /// </summary>
        public static readonly bool OverlayOfficeCoachMenuItem = true;

        public static readonly bool OverlaySetupMenuItem = true;

        public static readonly string DontShowTutorialReminderAgain = "DontShowTutorialReminderAgain";

        public static readonly string DontShowStandUpPopupAgain = "DontShowStandUpPopupAgain";

        public static readonly string IsInTutorial = "IsInTutorial";

        public static readonly string IsStatisticsOpenedFirstTime = "IsStatisticsOpenedFirstTime";

        /// <summary>
        /// Stored without the Clip part of the field name; the same holds for
        /// ClipActivationPatternState below.
        /// </summary>
        public static readonly string ClipVibrationIntensityState = "VibrationIntensityState";

        public static readonly string ClipActivationPatternState = "ActivationPatternState";

        public static readonly string LastSeenFeedDate = "LastSeenFeedDate";

        public static readonly string IsClipCalibrationFirstTime = "IsClipCalibrationFirstTime";

        public static readonly string IsPushNotificationsOn = "IsPushNotificationsOn";
    }
}
