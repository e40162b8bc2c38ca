namespace QuataNia.Resx {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class AppResources_es {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AppResources_es() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("QuataNia.Resx.AppResources.es", typeof(AppResources_es).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        internal static string CancelCurrentTrainingProgram {
            get {
                return ResourceManager.GetString("CancelCurrentTrainingProgram", resourceCulture);
            }
        }
        
        internal static string DashboardPageTitle {
            get {
                return ResourceManager.GetString("DashboardPageTitle", resourceCulture);
            }
        }
        
        internal static string CommunityPageTitle {
            get {
                return ResourceManager.GetString("CommunityPageTitle", resourceCulture);
            }
        }
        
        internal static string CorepointPercentsLabel {
            get {
                return ResourceManager.GetString("CorepointPercentsLabel", resourceCulture);
            }
        }
        
        internal static string DayLabel {
            get {
                return ResourceManager.GetString("DayLabel", resourceCulture);
            }
        }
        
        internal static string EarnedCorepointsLabel {
            get {
                return ResourceManager.GetString("EarnedCorepointsLabel", resourceCulture);
            }
        }
        
        internal static string StartProgramItemButton {
            get {
                return ResourceManager.GetString("StartProgramItemButton", resourceCulture);
            }
        }
        
        internal static string ErrorTitle {
            get {
                return ResourceManager.GetString("ErrorTitle", resourceCulture);
            }
        }
        
        internal static string ExerciseDurationFormatLabel {
            get {
                return ResourceManager.GetString("ExerciseDurationFormatLabel", resourceCulture);
            }
        }
        
        internal static string ExerciseDurationRepeatFormat {
            get {
                return ResourceManager.GetString("ExerciseDurationRepeatFormat", resourceCulture);
            }
        }
        
        internal static string ExerciseDurationTimeFormat {
            get {
                return ResourceManager.GetString("ExerciseDurationTimeFormat", resourceCulture);
            }
        }
        
        internal static string FinishLabel {
            get {
                return ResourceManager.GetString("FinishLabel", resourceCulture);
            }
        }
        
        internal static string GetCloserLabel {
            get {
                return ResourceManager.GetString("GetCloserLabel", resourceCulture);
            }
        }
        
        internal static string GoalDescriptionLabel {
            get {
                return ResourceManager.GetString("GoalDescriptionLabel", resourceCulture);
            }
        }
        
        internal static string GoalLabel {
            get {
                return ResourceManager.GetString("GoalLabel", resourceCulture);
            }
        }
        
        internal static string HostNotAvailableMessage {
            get {
                return ResourceManager.GetString("HostNotAvailableMessage", resourceCulture);
            }
        }
        
        internal static string LoginButton {
            get {
                return ResourceManager.GetString("LoginButton", resourceCulture);
            }
        }
        
        internal static string LogOutMenuItem {
            get {
                return ResourceManager.GetString("LogOutMenuItem", resourceCulture);
            }
        }
        
        internal static string MinutesPostfix {
            get {
                return ResourceManager.GetString("MinutesPostfix", resourceCulture);
            }
        }
        
        internal static string NextExercise {
            get {
                return ResourceManager.GetString("NextExercise", resourceCulture);
            }
        }
        
        internal static string NoInternetConnectionMessage {
            get {
                return ResourceManager.GetString("NoInternetConnectionMessage", resourceCulture);
            }
        }
        
        internal static string OK {
            get {
                return ResourceManager.GetString("OK", resourceCulture);
            }
        }
        
        internal static string PasswordEntryPlaceholder {
            get {
                return ResourceManager.GetString("PasswordEntryPlaceholder", resourceCulture);
            }
        }
        
        internal static string ProfilePageTitle {
            get {
                return ResourceManager.GetString("ProfilePageTitle", resourceCulture);
            }
        }
        
        internal static string QRCodeReaderMenuItem {
            get {
                return ResourceManager.GetString("QRCodeReaderMenuItem", resourceCulture);
            }
        }
        
        internal static string SaveTrainingButton {
            get {
                return ResourceManager.GetString("SaveTrainingButton", resourceCulture);
            }
        }
        
        internal static string SensorMenuItem {
            get {
                return ResourceManager.GetString("SensorMenuItem", resourceCulture);
            }
        }
        
        internal static string SettingsMenuItem {
            get {
                return ResourceManager.GetString("SettingsMenuItem", resourceCulture);
            }
        }
        
        internal static string FriendlistMenuItem {
            get {
                return ResourceManager.GetString("FriendlistMenuItem", resourceCulture);
            }
        }
        
        internal static string StartTrainingButton {
            get {
                return ResourceManager.GetString("StartTrainingButton", resourceCulture);
            }
        }
        
        internal static string ToYouLabel {
            get {
                return ResourceManager.GetString("ToYouLabel", resourceCulture);
            }
        }
        
        internal static string UnknownError {
            get {
                return ResourceManager.GetString("UnknownError", resourceCulture);
            }
        }
        
        internal static string UsernameEntryPlaceholder {
            get {
                return ResourceManager.GetString("UsernameEntryPlaceholder", resourceCulture);
            }
        }
        
        internal static string YourTrainingTimeLabel {
            get {
                return ResourceManager.GetString("YourTrainingTimeLabel", resourceCulture);
            }
        }
        
        internal static string PreviousWeekPageTitle {
            get {
                return ResourceManager.GetString("PreviousWeekPageTitle", resourceCulture);
            }
        }
        
        internal static string AddTrainingDayButton {
            get {
                return ResourceManager.GetString("AddTrainingDayButton", resourceCulture);
            }
        }
        
        internal static string StoreModulesButton {
            get {
                return ResourceManager.GetString("StoreModulesButton", resourceCulture);
            }
        }
        
        internal static string DeleteButton {
            get {
                return ResourceManager.GetString("DeleteButton", resourceCulture);
            }
        }
        
        internal static string AddNewModuleButton {
            get {
                return ResourceManager.GetString("AddNewModuleButton", resourceCulture);
            }
        }
        
        internal static string SaveTrainingDayButton {
            get {
                return ResourceManager.GetString("SaveTrainingDayButton", resourceCulture);
            }
        }
        
        internal static string StoreTrainingWeekButton {
            get {
                return ResourceManager.GetString("StoreTrainingWeekButton", resourceCulture);
            }
        }
        
        internal static string MinutePostfix {
            get {
                return ResourceManager.GetString("MinutePostfix", resourceCulture);
            }
        }
        
        internal static string TooHeavyButton {
            get {
                return ResourceManager.GetString("TooHeavyButton", resourceCulture);
            }
        }
        
        internal static string ForgotPasswordButton {
            get {
                return ResourceManager.GetString("ForgotPasswordButton", resourceCulture);
            }
        }
        
        internal static string RegisterNewUserButton {
            get {
                return ResourceManager.GetString("RegisterNewUserButton", resourceCulture);
            }
        }
        
        internal static string ForgotPasswordText {
            get {
                return ResourceManager.GetString("ForgotPasswordText", resourceCulture);
            }
        }
        
        internal static string CancelWeek {
            get {
                return ResourceManager.GetString("CancelWeek", resourceCulture);
            }
        }
        
        internal static string LoginText {
            get {
                return ResourceManager.GetString("LoginText", resourceCulture);
            }
        }
        
        internal static string URLForgotPassword {
            get {
                return ResourceManager.GetString("URLForgotPassword", resourceCulture);
            }
        }
        
        internal static string URLRegister {
            get {
                return ResourceManager.GetString("URLRegister", resourceCulture);
            }
        }
        
        internal static string Week {
            get {
                return ResourceManager.GetString("Week", resourceCulture);
            }
        }
        
        internal static string YourWeek {
            get {
                return ResourceManager.GetString("YourWeek", resourceCulture);
            }
        }
        
        internal static string PopUpNewWeekProgramCount {
            get {
                return ResourceManager.GetString("PopUpNewWeekProgramCount", resourceCulture);
            }
        }
        
        internal static string EndWorkoutButton {
            get {
                return ResourceManager.GetString("EndWorkoutButton", resourceCulture);
            }
        }
        
        internal static string TokenInvalidMessage {
            get {
                return ResourceManager.GetString("TokenInvalidMessage", resourceCulture);
            }
        }
        
        internal static string ConfirmForwardToStore {
            get {
                return ResourceManager.GetString("ConfirmForwardToStore", resourceCulture);
            }
        }
        
        internal static string ContinueLabel {
            get {
                return ResourceManager.GetString("ContinueLabel", resourceCulture);
            }
        }
        
        internal static string ExerciseModuleFinishedMessage {
            get {
                return ResourceManager.GetString("ExerciseModuleFinishedMessage", resourceCulture);
            }
        }
        
        internal static string ExerciseReturn {
            get {
                return ResourceManager.GetString("ExerciseReturn", resourceCulture);
            }
        }
        
        internal static string StartWith {
            get {
                return ResourceManager.GetString("StartWith", resourceCulture);
            }
        }
        
        internal static string EndWeekEarly {
            get {
                return ResourceManager.GetString("EndWeekEarly", resourceCulture);
            }
        }
        
        internal static string WeekFinishedButton {
            get {
                return ResourceManager.GetString("WeekFinishedButton", resourceCulture);
            }
        }
        
        internal static string ExerciseContinue {
            get {
                return ResourceManager.GetString("ExerciseContinue", resourceCulture);
            }
        }
        
        internal static string ExerciseModuleFinishedTitle {
            get {
                return ResourceManager.GetString("ExerciseModuleFinishedTitle", resourceCulture);
            }
        }
        
        internal static string EndTrainingButton {
            get {
                return ResourceManager.GetString("EndTrainingButton", resourceCulture);
            }
        }
        
        internal static string CreateOrEditOrWeek {
            get {
                return ResourceManager.GetString("CreateOrEditOrWeek", resourceCulture);
            }
        }
        
        internal static string Current {
            get {
                return ResourceManager.GetString("Current", resourceCulture);
            }
        }
        
        internal static string New {
            get {
                return ResourceManager.GetString("New", resourceCulture);
            }
        }
        
        internal static string AboutMenuItem {
            get {
                return ResourceManager.GetString("AboutMenuItem", resourceCulture);
            }
        }
        
        internal static string SupportEmailBody {
            get {
                return ResourceManager.GetString("SupportEmailBody", resourceCulture);
            }
        }
        
        internal static string UserMembershipTitle {
            get {
                return ResourceManager.GetString("UserMembershipTitle", resourceCulture);
            }
        }
        
        internal static string Email {
            get {
                return ResourceManager.GetString("Email", resourceCulture);
            }
        }
        
        internal static string FirstName {
            get {
                return ResourceManager.GetString("FirstName", resourceCulture);
            }
        }
        
        internal static string LastName {
            get {
                return ResourceManager.GetString("LastName", resourceCulture);
            }
        }
        
        internal static string Coach {
            get {
                return ResourceManager.GetString("Coach", resourceCulture);
            }
        }
        
        internal static string Sex {
            get {
                return ResourceManager.GetString("Sex", resourceCulture);
            }
        }
        
        internal static string SexF {
            get {
                return ResourceManager.GetString("SexF", resourceCulture);
            }
        }
        
        internal static string SexM {
            get {
                return ResourceManager.GetString("SexM", resourceCulture);
            }
        }
        
        internal static string Other {
            get {
                return ResourceManager.GetString("Other", resourceCulture);
            }
        }
        
        internal static string Height {
            get {
                return ResourceManager.GetString("Height", resourceCulture);
            }
        }
        
        internal static string UserMembership {
            get {
                return ResourceManager.GetString("UserMembership", resourceCulture);
            }
        }
        
        internal static string YourAge {
            get {
                return ResourceManager.GetString("YourAge", resourceCulture);
            }
        }
        
        internal static string BirthDate {
            get {
                return ResourceManager.GetString("BirthDate", resourceCulture);
            }
        }
        
        internal static string Weight {
            get {
                return ResourceManager.GetString("Weight", resourceCulture);
            }
        }
        
        internal static string MoveToSettings {
            get {
                return ResourceManager.GetString("MoveToSettings", resourceCulture);
            }
        }
        
        internal static string NeedAPermission {
            get {
                return ResourceManager.GetString("NeedAPermission", resourceCulture);
            }
        }
        
        internal static string PermissionWasNotProvided {
            get {
                return ResourceManager.GetString("PermissionWasNotProvided", resourceCulture);
            }
        }
        
        internal static string Warning {
            get {
                return ResourceManager.GetString("Warning", resourceCulture);
            }
        }
        
        internal static string ReadMore {
            get {
                return ResourceManager.GetString("ReadMore", resourceCulture);
            }
        }
        
        internal static string Duration {
            get {
                return ResourceManager.GetString("Duration", resourceCulture);
            }
        }
        
        internal static string Backpoints {
            get {
                return ResourceManager.GetString("Backpoints", resourceCulture);
            }
        }
        
        internal static string Feed {
            get {
                return ResourceManager.GetString("Feed", resourceCulture);
            }
        }
        
        internal static string Blog {
            get {
                return ResourceManager.GetString("Blog", resourceCulture);
            }
        }
        
        internal static string TimeAgoSecond {
            get {
                return ResourceManager.GetString("TimeAgoSecond", resourceCulture);
            }
        }
        
        internal static string TimeAgoSeconds {
            get {
                return ResourceManager.GetString("TimeAgoSeconds", resourceCulture);
            }
        }
        
        internal static string TimeAgoMinute {
            get {
                return ResourceManager.GetString("TimeAgoMinute", resourceCulture);
            }
        }
        
        internal static string TimeAgoMinutes {
            get {
                return ResourceManager.GetString("TimeAgoMinutes", resourceCulture);
            }
        }
        
        internal static string TimeAgoHour {
            get {
                return ResourceManager.GetString("TimeAgoHour", resourceCulture);
            }
        }
        
        internal static string TimeAgoHours {
            get {
                return ResourceManager.GetString("TimeAgoHours", resourceCulture);
            }
        }
        
        internal static string TimeAgoDay {
            get {
                return ResourceManager.GetString("TimeAgoDay", resourceCulture);
            }
        }
        
        internal static string TimeAgoDays {
            get {
                return ResourceManager.GetString("TimeAgoDays", resourceCulture);
            }
        }
        
        internal static string TimeAgoMonth {
            get {
                return ResourceManager.GetString("TimeAgoMonth", resourceCulture);
            }
        }
        
        internal static string TimeAgoMonths {
            get {
                return ResourceManager.GetString("TimeAgoMonths", resourceCulture);
            }
        }
        
        internal static string TimeAgoYear {
            get {
                return ResourceManager.GetString("TimeAgoYear", resourceCulture);
            }
        }
        
        internal static string TimeAgoYears {
            get {
                return ResourceManager.GetString("TimeAgoYears", resourceCulture);
            }
        }
        
        internal static string AboutUsText1 {
            get {
                return ResourceManager.GetString("AboutUsText1", resourceCulture);
            }
        }
        
        internal static string AboutUsTitle2 {
            get {
                return ResourceManager.GetString("AboutUsTitle2", resourceCulture);
            }
        }
        
        internal static string AboutUsText2 {
            get {
                return ResourceManager.GetString("AboutUsText2", resourceCulture);
            }
        }
        
        internal static string AboutUsTitle3 {
            get {
                return ResourceManager.GetString("AboutUsTitle3", resourceCulture);
            }
        }
        
        internal static string AboutUsText3 {
            get {
                return ResourceManager.GetString("AboutUsText3", resourceCulture);
            }
        }
        
        internal static string AboutInfoDataSecurity {
            get {
                return ResourceManager.GetString("AboutInfoDataSecurity", resourceCulture);
            }
        }
        
        internal static string SupportMenuItem {
            get {
                return ResourceManager.GetString("SupportMenuItem", resourceCulture);
            }
        }
        
        internal static string SupportSatisfiedAnyTime {
            get {
                return ResourceManager.GetString("SupportSatisfiedAnyTime", resourceCulture);
            }
        }
        
        internal static string SendRequestToSupport {
            get {
                return ResourceManager.GetString("SendRequestToSupport", resourceCulture);
            }
        }
        
        internal static string SetupPageTitle {
            get {
                return ResourceManager.GetString("SetupPageTitle", resourceCulture);
            }
        }
        
        internal static string Package {
            get {
                return ResourceManager.GetString("Package", resourceCulture);
            }
        }
        
        internal static string StartingDate {
            get {
                return ResourceManager.GetString("StartingDate", resourceCulture);
            }
        }
        
        internal static string EndingDate {
            get {
                return ResourceManager.GetString("EndingDate", resourceCulture);
            }
        }
        
        internal static string StateOfSubscription {
            get {
                return ResourceManager.GetString("StateOfSubscription", resourceCulture);
            }
        }
        
        internal static string MembershipPageText {
            get {
                return ResourceManager.GetString("MembershipPageText", resourceCulture);
            }
        }
        
        internal static string PersonalDataTitle {
            get {
                return ResourceManager.GetString("PersonalDataTitle", resourceCulture);
            }
        }
        
        internal static string ClipSettingsTitle {
            get {
                return ResourceManager.GetString("ClipSettingsTitle", resourceCulture);
            }
        }
        
        internal static string ConnectClip {
            get {
                return ResourceManager.GetString("ConnectClip", resourceCulture);
            }
        }
        
        internal static string ConnectClipPopupTitle {
            get {
                return ResourceManager.GetString("ConnectClipPopupTitle", resourceCulture);
            }
        }
        
        internal static string Status {
            get {
                return ResourceManager.GetString("Status", resourceCulture);
            }
        }
        
        internal static string NoConnection {
            get {
                return ResourceManager.GetString("NoConnection", resourceCulture);
            }
        }
        
        internal static string Connected {
            get {
                return ResourceManager.GetString("Connected", resourceCulture);
            }
        }
        
        internal static string Vibration {
            get {
                return ResourceManager.GetString("Vibration", resourceCulture);
            }
        }
        
        internal static string BatteryStatus {
            get {
                return ResourceManager.GetString("BatteryStatus", resourceCulture);
            }
        }
        
        internal static string FeedbackSensitivity {
            get {
                return ResourceManager.GetString("FeedbackSensitivity", resourceCulture);
            }
        }
        
        internal static string Sensitivity {
            get {
                return ResourceManager.GetString("Sensitivity", resourceCulture);
            }
        }
        
        internal static string FeedbackSensitivityDescription {
            get {
                return ResourceManager.GetString("FeedbackSensitivityDescription", resourceCulture);
            }
        }
        
        internal static string ClipInstructionText {
            get {
                return ResourceManager.GetString("ClipInstructionText", resourceCulture);
            }
        }
        
        internal static string Abort {
            get {
                return ResourceManager.GetString("Abort", resourceCulture);
            }
        }
        
        internal static string General {
            get {
                return ResourceManager.GetString("General", resourceCulture);
            }
        }
        
        internal static string Training {
            get {
                return ResourceManager.GetString("Training", resourceCulture);
            }
        }
        
        internal static string Office {
            get {
                return ResourceManager.GetString("Office", resourceCulture);
            }
        }
        
        internal static string Targets {
            get {
                return ResourceManager.GetString("Targets", resourceCulture);
            }
        }
        
        internal static string Behavior {
            get {
                return ResourceManager.GetString("Behavior", resourceCulture);
            }
        }
        
        internal static string Calibration {
            get {
                return ResourceManager.GetString("Calibration", resourceCulture);
            }
        }
        
        internal static string OfficeCoach {
            get {
                return ResourceManager.GetString("OfficeCoach", resourceCulture);
            }
        }
        
        internal static string BackHealth {
            get {
                return ResourceManager.GetString("BackHealth", resourceCulture);
            }
        }
        
        internal static string BackHealthGoal1 {
            get {
                return ResourceManager.GetString("BackHealthGoal1", resourceCulture);
            }
        }
        
        internal static string ActiveBreak {
            get {
                return ResourceManager.GetString("ActiveBreak", resourceCulture);
            }
        }
        
        internal static string ActiveBreakInfoText {
            get {
                return ResourceManager.GetString("ActiveBreakInfoText", resourceCulture);
            }
        }
        
        internal static string ActiveDay {
            get {
                return ResourceManager.GetString("ActiveDay", resourceCulture);
            }
        }
        
        internal static string ActiveSitting {
            get {
                return ResourceManager.GetString("ActiveSitting", resourceCulture);
            }
        }
        
        internal static string ActiveSittingInfoText {
            get {
                return ResourceManager.GetString("ActiveSittingInfoText", resourceCulture);
            }
        }
        
        internal static string Automatic {
            get {
                return ResourceManager.GetString("Automatic", resourceCulture);
            }
        }
        
        internal static string BackHealthGoal2 {
            get {
                return ResourceManager.GetString("BackHealthGoal2", resourceCulture);
            }
        }
        
        internal static string BackHealthInfoText {
            get {
                return ResourceManager.GetString("BackHealthInfoText", resourceCulture);
            }
        }
        
        internal static string DynamicDay {
            get {
                return ResourceManager.GetString("DynamicDay", resourceCulture);
            }
        }
        
        internal static string GotIt {
            get {
                return ResourceManager.GetString("GotIt", resourceCulture);
            }
        }
        
        internal static string LeaningBack {
            get {
                return ResourceManager.GetString("LeaningBack", resourceCulture);
            }
        }
        
        internal static string LeaningBackInfoText {
            get {
                return ResourceManager.GetString("LeaningBackInfoText", resourceCulture);
            }
        }
        
        internal static string LittleMovement {
            get {
                return ResourceManager.GetString("LittleMovement", resourceCulture);
            }
        }
        
        internal static string LogoutPopupConfirmation {
            get {
                return ResourceManager.GetString("LogoutPopupConfirmation", resourceCulture);
            }
        }
        
        internal static string Micromovements {
            get {
                return ResourceManager.GetString("Micromovements", resourceCulture);
            }
        }
        
        internal static string MicromovementsInfoText {
            get {
                return ResourceManager.GetString("MicromovementsInfoText", resourceCulture);
            }
        }
        
        internal static string PositionChanges {
            get {
                return ResourceManager.GetString("PositionChanges", resourceCulture);
            }
        }
        
        internal static string PositionChangesInfoText {
            get {
                return ResourceManager.GetString("PositionChangesInfoText", resourceCulture);
            }
        }
        
        internal static string Regeneration {
            get {
                return ResourceManager.GetString("Regeneration", resourceCulture);
            }
        }
        
        internal static string RegenerationInfoText {
            get {
                return ResourceManager.GetString("RegenerationInfoText", resourceCulture);
            }
        }
        
        internal static string RigidDay {
            get {
                return ResourceManager.GetString("RigidDay", resourceCulture);
            }
        }
        
        internal static string Steps {
            get {
                return ResourceManager.GetString("Steps", resourceCulture);
            }
        }
        
        internal static string StepsInfoText {
            get {
                return ResourceManager.GetString("StepsInfoText", resourceCulture);
            }
        }
        
        internal static string UprightPhases {
            get {
                return ResourceManager.GetString("UprightPhases", resourceCulture);
            }
        }
        
        internal static string UprightPeriodsInfoText {
            get {
                return ResourceManager.GetString("UprightPeriodsInfoText", resourceCulture);
            }
        }
        
        internal static string DaysOfWeekLetters {
            get {
                return ResourceManager.GetString("DaysOfWeekLetters", resourceCulture);
            }
        }
        
        internal static string WeeklyOverviewText {
            get {
                return ResourceManager.GetString("WeeklyOverviewText", resourceCulture);
            }
        }
        
        internal static string BetterSitting {
            get {
                return ResourceManager.GetString("BetterSitting", resourceCulture);
            }
        }
        
        internal static string ChooseYourApplication {
            get {
                return ResourceManager.GetString("ChooseYourApplication", resourceCulture);
            }
        }
        
        internal static string NorbeTiaHome {
            get {
                return ResourceManager.GetString("NorbeTiaHome", resourceCulture);
            }
        }
        
        internal static string InteractiveTraining {
            get {
                return ResourceManager.GetString("InteractiveTraining", resourceCulture);
            }
        }
        
        internal static string HomePageTitle {
            get {
                return ResourceManager.GetString("HomePageTitle", resourceCulture);
            }
        }
        
        internal static string And {
            get {
                return ResourceManager.GetString("And", resourceCulture);
            }
        }
        
        internal static string GiveMoreSeconds {
            get {
                return ResourceManager.GetString("GiveMoreSeconds", resourceCulture);
            }
        }
        
        internal static string MakeItFast {
            get {
                return ResourceManager.GetString("MakeItFast", resourceCulture);
            }
        }
        
        internal static string Pictures {
            get {
                return ResourceManager.GetString("Pictures", resourceCulture);
            }
        }
        
        internal static string Videos {
            get {
                return ResourceManager.GetString("Videos", resourceCulture);
            }
        }
        
        internal static string WeAreDownloadingEnd {
            get {
                return ResourceManager.GetString("WeAreDownloadingEnd", resourceCulture);
            }
        }
        
        internal static string BestCoaching {
            get {
                return ResourceManager.GetString("BestCoaching", resourceCulture);
            }
        }
        
        internal static string SitUprightAndStraightInYourChair {
            get {
                return ResourceManager.GetString("SitUprightAndStraightInYourChair", resourceCulture);
            }
        }
        
        internal static string Calibrated {
            get {
                return ResourceManager.GetString("Calibrated", resourceCulture);
            }
        }
        
        internal static string StartAndCalibrate {
            get {
                return ResourceManager.GetString("StartAndCalibrate", resourceCulture);
            }
        }
        
        internal static string Upright {
            get {
                return ResourceManager.GetString("Upright", resourceCulture);
            }
        }
        
        internal static string LeanedBack {
            get {
                return ResourceManager.GetString("LeanedBack", resourceCulture);
            }
        }
        
        internal static string BentForward {
            get {
                return ResourceManager.GetString("BentForward", resourceCulture);
            }
        }
        
        internal static string Goal {
            get {
                return ResourceManager.GetString("Goal", resourceCulture);
            }
        }
        
        internal static string Evaluation {
            get {
                return ResourceManager.GetString("Evaluation", resourceCulture);
            }
        }
        
        internal static string YourGoal {
            get {
                return ResourceManager.GetString("YourGoal", resourceCulture);
            }
        }
        
        internal static string Left {
            get {
                return ResourceManager.GetString("Left", resourceCulture);
            }
        }
        
        internal static string Right {
            get {
                return ResourceManager.GetString("Right", resourceCulture);
            }
        }
        
        internal static string TendingToTheSide {
            get {
                return ResourceManager.GetString("TendingToTheSide", resourceCulture);
            }
        }
        
        internal static string LastTimeMoreToTheSide {
            get {
                return ResourceManager.GetString("LastTimeMoreToTheSide", resourceCulture);
            }
        }
        
        internal static string Country {
            get {
                return ResourceManager.GetString("Country", resourceCulture);
            }
        }
        
        internal static string BleIsOff {
            get {
                return ResourceManager.GetString("BleIsOff", resourceCulture);
            }
        }
        
        internal static string EnableBle {
            get {
                return ResourceManager.GetString("EnableBle", resourceCulture);
            }
        }
        
        internal static string Yes {
            get {
                return ResourceManager.GetString("Yes", resourceCulture);
            }
        }
        
        internal static string No {
            get {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }
        
        internal static string EnableBleByYourself {
            get {
                return ResourceManager.GetString("EnableBleByYourself", resourceCulture);
            }
        }
        
        internal static string Ooops {
            get {
                return ResourceManager.GetString("Ooops", resourceCulture);
            }
        }
        
        internal static string NoDataConnection {
            get {
                return ResourceManager.GetString("NoDataConnection", resourceCulture);
            }
        }
        
        internal static string SittingPosture {
            get {
                return ResourceManager.GetString("SittingPosture", resourceCulture);
            }
        }
        
        internal static string SittingPosition {
            get {
                return ResourceManager.GetString("SittingPosition", resourceCulture);
            }
        }
        
        internal static string CoinOverviewMenuItem {
            get {
                return ResourceManager.GetString("CoinOverviewMenuItem", resourceCulture);
            }
        }
        
        internal static string SwipeLeftToStart {
            get {
                return ResourceManager.GetString("SwipeLeftToStart", resourceCulture);
            }
        }
        
        internal static string NextStep {
            get {
                return ResourceManager.GetString("NextStep", resourceCulture);
            }
        }
        
        internal static string OnboardingCompleteHeadline {
            get {
                return ResourceManager.GetString("OnboardingCompleteHeadline", resourceCulture);
            }
        }
        
        internal static string SearchPageTitle {
            get {
                return ResourceManager.GetString("SearchPageTitle", resourceCulture);
            }
        }
        
        internal static string SearchBarPlaceholder {
            get {
                return ResourceManager.GetString("SearchBarPlaceholder", resourceCulture);
            }
        }
        
        internal static string AddFriendButtonText {
            get {
                return ResourceManager.GetString("AddFriendButtonText", resourceCulture);
            }
        }
        
        internal static string FriendProgressBannerTitle {
            get {
                return ResourceManager.GetString("FriendProgressBannerTitle", resourceCulture);
            }
        }
        
        internal static string FriendProgressBannerDescription {
            get {
                return ResourceManager.GetString("FriendProgressBannerDescription", resourceCulture);
            }
        }
        
        internal static string FriendDummyFirstName {
            get {
                return ResourceManager.GetString("FriendDummyFirstName", resourceCulture);
            }
        }
        
        internal static string FriendDummyLastName {
            get {
                return ResourceManager.GetString("FriendDummyLastName", resourceCulture);
            }
        }
        
        internal static string FriendlistPageBannerTitle {
            get {
                return ResourceManager.GetString("FriendlistPageBannerTitle", resourceCulture);
            }
        }
        
        internal static string FriendPageFriendTabMenu {
            get {
                return ResourceManager.GetString("FriendPageFriendTabMenu", resourceCulture);
            }
        }
        
        internal static string FriendPageGroupTabMenu {
            get {
                return ResourceManager.GetString("FriendPageGroupTabMenu", resourceCulture);
            }
        }
        
        internal static string AcceptFriendButtonText {
            get {
                return ResourceManager.GetString("AcceptFriendButtonText", resourceCulture);
            }
        }
        
        internal static string PrivacyPageBannerTitle {
            get {
                return ResourceManager.GetString("PrivacyPageBannerTitle", resourceCulture);
            }
        }
        
        internal static string PrivacyСommunityVisibilityTitle {
            get {
                return ResourceManager.GetString("PrivacyСommunityVisibilityTitle", resourceCulture);
            }
        }
        
        internal static string PrivacyСommunityVisibilityDescription {
            get {
                return ResourceManager.GetString("PrivacyСommunityVisibilityDescription", resourceCulture);
            }
        }
        
        internal static string PrivacyShareResultsTitle {
            get {
                return ResourceManager.GetString("PrivacyShareResultsTitle", resourceCulture);
            }
        }
        
        internal static string PrivacyShareResultsDescription {
            get {
                return ResourceManager.GetString("PrivacyShareResultsDescription", resourceCulture);
            }
        }
        
        internal static string PrivacyRankingsParticipateTitle {
            get {
                return ResourceManager.GetString("PrivacyRankingsParticipateTitle", resourceCulture);
            }
        }
        
        internal static string PrivacyRankingsParticipateDescription {
            get {
                return ResourceManager.GetString("PrivacyRankingsParticipateDescription", resourceCulture);
            }
        }
        
        internal static string TrainingCompleteHeadline {
            get {
                return ResourceManager.GetString("TrainingCompleteHeadline", resourceCulture);
            }
        }
        
        internal static string TrainingCompleteMainText {
            get {
                return ResourceManager.GetString("TrainingCompleteMainText", resourceCulture);
            }
        }
        
        internal static string TrainingSwipeHeadlineTitle {
            get {
                return ResourceManager.GetString("TrainingSwipeHeadlineTitle", resourceCulture);
            }
        }
        
        internal static string SwitchYourSittingPosition {
            get {
                return ResourceManager.GetString("SwitchYourSittingPosition", resourceCulture);
            }
        }
        
        internal static string MoveMorePopupDescription {
            get {
                return ResourceManager.GetString("MoveMorePopupDescription", resourceCulture);
            }
        }
        
        internal static string StopSitting {
            get {
                return ResourceManager.GetString("StopSitting", resourceCulture);
            }
        }
        
        internal static string StandUpPopupDescription {
            get {
                return ResourceManager.GetString("StandUpPopupDescription", resourceCulture);
            }
        }
        
        internal static string MyMembershipPageTitle {
            get {
                return ResourceManager.GetString("MyMembershipPageTitle", resourceCulture);
            }
        }
        
        internal static string Quit {
            get {
                return ResourceManager.GetString("Quit", resourceCulture);
            }
        }
        
        internal static string Back {
            get {
                return ResourceManager.GetString("Back", resourceCulture);
            }
        }
        
        internal static string FriendRequestLabel {
            get {
                return ResourceManager.GetString("FriendRequestLabel", resourceCulture);
            }
        }
        
        internal static string AddMoreFriendsLabel {
            get {
                return ResourceManager.GetString("AddMoreFriendsLabel", resourceCulture);
            }
        }
        
        internal static string EditProfilePictureActionTitle {
            get {
                return ResourceManager.GetString("EditProfilePictureActionTitle", resourceCulture);
            }
        }
        
        internal static string EditProfilePictureActionCameraButton {
            get {
                return ResourceManager.GetString("EditProfilePictureActionCameraButton", resourceCulture);
            }
        }
        
        internal static string EditProfilePictureActionGallaryButton {
            get {
                return ResourceManager.GetString("EditProfilePictureActionGallaryButton", resourceCulture);
            }
        }
        
        internal static string DeleteProfilePictureActionButton {
            get {
                return ResourceManager.GetString("DeleteProfilePictureActionButton", resourceCulture);
            }
        }
        
        internal static string NoSearchResultTitle {
            get {
                return ResourceManager.GetString("NoSearchResultTitle", resourceCulture);
            }
        }
        
        internal static string StartExerciseButton {
            get {
                return ResourceManager.GetString("StartExerciseButton", resourceCulture);
            }
        }
        
        internal static string LoadingProgressAnalyzedLabel {
            get {
                return ResourceManager.GetString("LoadingProgressAnalyzedLabel", resourceCulture);
            }
        }
        
        internal static string Later {
            get {
                return ResourceManager.GetString("Later", resourceCulture);
            }
        }
        
        internal static string PageUnderConstruction {
            get {
                return ResourceManager.GetString("PageUnderConstruction", resourceCulture);
            }
        }
        
        internal static string Continue {
            get {
                return ResourceManager.GetString("Continue", resourceCulture);
            }
        }
        
        internal static string InsufficientStorageSpaceText {
            get {
                return ResourceManager.GetString("InsufficientStorageSpaceText", resourceCulture);
            }
        }
        
        internal static string DownloadCoachingTitle {
            get {
                return ResourceManager.GetString("DownloadCoachingTitle", resourceCulture);
            }
        }
        
        internal static string DownloadCoachingText {
            get {
                return ResourceManager.GetString("DownloadCoachingText", resourceCulture);
            }
        }
        
        internal static string DownloadNowButtonText {
            get {
                return ResourceManager.GetString("DownloadNowButtonText", resourceCulture);
            }
        }
        
        internal static string DownloadDataCancelButton {
            get {
                return ResourceManager.GetString("DownloadDataCancelButton", resourceCulture);
            }
        }
        
        internal static string DownloadDataSizeLabel {
            get {
                return ResourceManager.GetString("DownloadDataSizeLabel", resourceCulture);
            }
        }
        
        internal static string DownloadDataCalculatingLabel {
            get {
                return ResourceManager.GetString("DownloadDataCalculatingLabel", resourceCulture);
            }
        }
        
        internal static string FirmwareUploadFailedTitle {
            get {
                return ResourceManager.GetString("FirmwareUploadFailedTitle", resourceCulture);
            }
        }
        
        internal static string FirmwareUploadFailedText {
            get {
                return ResourceManager.GetString("FirmwareUploadFailedText", resourceCulture);
            }
        }
        
        internal static string TryAgain {
            get {
                return ResourceManager.GetString("TryAgain", resourceCulture);
            }
        }
        
        internal static string CancelProcess {
            get {
                return ResourceManager.GetString("CancelProcess", resourceCulture);
            }
        }
        
        internal static string FirmwareUpdateTitle {
            get {
                return ResourceManager.GetString("FirmwareUpdateTitle", resourceCulture);
            }
        }
        
        internal static string FirmwareUpdateText {
            get {
                return ResourceManager.GetString("FirmwareUpdateText", resourceCulture);
            }
        }
        
        internal static string Updates {
            get {
                return ResourceManager.GetString("Updates", resourceCulture);
            }
        }
        
        internal static string UpdateNow {
            get {
                return ResourceManager.GetString("UpdateNow", resourceCulture);
            }
        }
        
        internal static string NoUpdatesAvailable {
            get {
                return ResourceManager.GetString("NoUpdatesAvailable", resourceCulture);
            }
        }
        
        internal static string SearchForUpdates {
            get {
                return ResourceManager.GetString("SearchForUpdates", resourceCulture);
            }
        }
        
        internal static string StartDownload {
            get {
                return ResourceManager.GetString("StartDownload", resourceCulture);
            }
        }
        
        internal static string FirmwareUpdateTip1 {
            get {
                return ResourceManager.GetString("FirmwareUpdateTip1", resourceCulture);
            }
        }
        
        internal static string FirmwareUpdateTip2 {
            get {
                return ResourceManager.GetString("FirmwareUpdateTip2", resourceCulture);
            }
        }
        
        internal static string UpdateSuccessful {
            get {
                return ResourceManager.GetString("UpdateSuccessful", resourceCulture);
            }
        }
        
        internal static string FirmwareSizeInfo {
            get {
                return ResourceManager.GetString("FirmwareSizeInfo", resourceCulture);
            }
        }
        
        internal static string DownloadDataNoWifiTitle {
            get {
                return ResourceManager.GetString("DownloadDataNoWifiTitle", resourceCulture);
            }
        }
        
        internal static string DownloadDataNoWifiDescription {
            get {
                return ResourceManager.GetString("DownloadDataNoWifiDescription", resourceCulture);
            }
        }
        
        internal static string DeviceRegisteredPopupTitle {
            get {
                return ResourceManager.GetString("DeviceRegisteredPopupTitle", resourceCulture);
            }
        }
        
        internal static string DeviceRegisteredPopupDescription {
            get {
                return ResourceManager.GetString("DeviceRegisteredPopupDescription", resourceCulture);
            }
        }
        
        internal static string DisconnectClip {
            get {
                return ResourceManager.GetString("DisconnectClip", resourceCulture);
            }
        }
        
        internal static string Initialization {
            get {
                return ResourceManager.GetString("Initialization", resourceCulture);
            }
        }
        
        internal static string DownloadFirmware {
            get {
                return ResourceManager.GetString("DownloadFirmware", resourceCulture);
            }
        }
        
        internal static string Update8clip {
            get {
                return ResourceManager.GetString("Update8clip", resourceCulture);
            }
        }
        
        internal static string WelcomePageTitle {
            get {
                return ResourceManager.GetString("WelcomePageTitle", resourceCulture);
            }
        }
        
        internal static string WelcomePageText {
            get {
                return ResourceManager.GetString("WelcomePageText", resourceCulture);
            }
        }
        
        internal static string WelcomePageFinishTitle {
            get {
                return ResourceManager.GetString("WelcomePageFinishTitle", resourceCulture);
            }
        }
        
        internal static string AskHaveClipTitle {
            get {
                return ResourceManager.GetString("AskHaveClipTitle", resourceCulture);
            }
        }
        
        internal static string AskHaveClipText {
            get {
                return ResourceManager.GetString("AskHaveClipText", resourceCulture);
            }
        }
        
        internal static string AskHaveClipOrderNowButton {
            get {
                return ResourceManager.GetString("AskHaveClipOrderNowButton", resourceCulture);
            }
        }
        
        internal static string AskHaveClipContinueWithoutButton {
            get {
                return ResourceManager.GetString("AskHaveClipContinueWithoutButton", resourceCulture);
            }
        }
        
        internal static string AskHaveClipContinueButton {
            get {
                return ResourceManager.GetString("AskHaveClipContinueButton", resourceCulture);
            }
        }
        
        internal static string ClipSettingsPopupOnTitle {
            get {
                return ResourceManager.GetString("ClipSettingsPopupOnTitle", resourceCulture);
            }
        }
        
        internal static string ClipSettingsPopupOnText {
            get {
                return ResourceManager.GetString("ClipSettingsPopupOnText", resourceCulture);
            }
        }
        
        internal static string ClipSettingsPopupOffTitle {
            get {
                return ResourceManager.GetString("ClipSettingsPopupOffTitle", resourceCulture);
            }
        }
        
        internal static string ClipSettingsPopupOffText {
            get {
                return ResourceManager.GetString("ClipSettingsPopupOffText", resourceCulture);
            }
        }
        
        internal static string GotIt2 {
            get {
                return ResourceManager.GetString("GotIt2", resourceCulture);
            }
        }
        
        internal static string ClipIsUpToDate {
            get {
                return ResourceManager.GetString("ClipIsUpToDate", resourceCulture);
            }
        }
        
        internal static string UpdateSuccessful2 {
            get {
                return ResourceManager.GetString("UpdateSuccessful2", resourceCulture);
            }
        }
        
        internal static string ReconnectClipAndTryAgain {
            get {
                return ResourceManager.GetString("ReconnectClipAndTryAgain", resourceCulture);
            }
        }
        
        internal static string ActivityIndicatorText {
            get {
                return ResourceManager.GetString("ActivityIndicatorText", resourceCulture);
            }
        }
        
        internal static string KeyFunctionsFirstSlideTitle {
            get {
                return ResourceManager.GetString("KeyFunctionsFirstSlideTitle", resourceCulture);
            }
        }
        
        internal static string KeyFunctionsFirstSlideText {
            get {
                return ResourceManager.GetString("KeyFunctionsFirstSlideText", resourceCulture);
            }
        }
        
        internal static string KeyFunctionsSecondSlideTitle {
            get {
                return ResourceManager.GetString("KeyFunctionsSecondSlideTitle", resourceCulture);
            }
        }
        
        internal static string KeyFunctionsSecondSlideText {
            get {
                return ResourceManager.GetString("KeyFunctionsSecondSlideText", resourceCulture);
            }
        }
        
        internal static string KeyFunctionsThirdSlideTitle {
            get {
                return ResourceManager.GetString("KeyFunctionsThirdSlideTitle", resourceCulture);
            }
        }
        
        internal static string KeyFunctionsThirdSlideText {
            get {
                return ResourceManager.GetString("KeyFunctionsThirdSlideText", resourceCulture);
            }
        }
        
        internal static string KeyFunctionsFourthSlideTitle {
            get {
                return ResourceManager.GetString("KeyFunctionsFourthSlideTitle", resourceCulture);
            }
        }
        
        internal static string KeyFunctionsFourthSlideText {
            get {
                return ResourceManager.GetString("KeyFunctionsFourthSlideText", resourceCulture);
            }
        }
        
        internal static string BackUpper {
            get {
                return ResourceManager.GetString("BackUpper", resourceCulture);
            }
        }
        
        internal static string OnboardingOverviewSkipPopupTitle {
            get {
                return ResourceManager.GetString("OnboardingOverviewSkipPopupTitle", resourceCulture);
            }
        }
        
        internal static string OnboardingOverviewSkipPopupText {
            get {
                return ResourceManager.GetString("OnboardingOverviewSkipPopupText", resourceCulture);
            }
        }
        
        internal static string StartScreenTitle {
            get {
                return ResourceManager.GetString("StartScreenTitle", resourceCulture);
            }
        }
        
        internal static string StartScreenText {
            get {
                return ResourceManager.GetString("StartScreenText", resourceCulture);
            }
        }
        
        internal static string StartScreenOrderText {
            get {
                return ResourceManager.GetString("StartScreenOrderText", resourceCulture);
            }
        }
        
        internal static string StartScreenButtonText {
            get {
                return ResourceManager.GetString("StartScreenButtonText", resourceCulture);
            }
        }
        
        internal static string Permissions {
            get {
                return ResourceManager.GetString("Permissions", resourceCulture);
            }
        }
        
        internal static string PermissionPopupText {
            get {
                return ResourceManager.GetString("PermissionPopupText", resourceCulture);
            }
        }
        
        internal static string ContinueUpperCase {
            get {
                return ResourceManager.GetString("ContinueUpperCase", resourceCulture);
            }
        }
        
        internal static string OnboardingOverviewBasicsFinishText {
            get {
                return ResourceManager.GetString("OnboardingOverviewBasicsFinishText", resourceCulture);
            }
        }
        
        internal static string OnboardingOverviewCalibrateFinishText {
            get {
                return ResourceManager.GetString("OnboardingOverviewCalibrateFinishText", resourceCulture);
            }
        }
        
        internal static string OnboardingOverviewCalibrateButtonText {
            get {
                return ResourceManager.GetString("OnboardingOverviewCalibrateButtonText", resourceCulture);
            }
        }
        
        internal static string OnboardingOverviewConnectTitle {
            get {
                return ResourceManager.GetString("OnboardingOverviewConnectTitle", resourceCulture);
            }
        }
        
        internal static string OnboardingOverviewConnectText {
            get {
                return ResourceManager.GetString("OnboardingOverviewConnectText", resourceCulture);
            }
        }
        
        internal static string OnboardingOverviewConnectFinishText {
            get {
                return ResourceManager.GetString("OnboardingOverviewConnectFinishText", resourceCulture);
            }
        }
        
        internal static string UserManualMenuItem {
            get {
                return ResourceManager.GetString("UserManualMenuItem", resourceCulture);
            }
        }
        
        internal static string KPIsStartPageTitle {
            get {
                return ResourceManager.GetString("KPIsStartPageTitle", resourceCulture);
            }
        }
        
        internal static string KPIsStartPageText {
            get {
                return ResourceManager.GetString("KPIsStartPageText", resourceCulture);
            }
        }
        
        internal static string KPIsOverlayFirstText {
            get {
                return ResourceManager.GetString("KPIsOverlayFirstText", resourceCulture);
            }
        }
        
        internal static string KPIsInfoPopupText {
            get {
                return ResourceManager.GetString("KPIsInfoPopupText", resourceCulture);
            }
        }
        
        internal static string KPIsSecondOverlayTitle {
            get {
                return ResourceManager.GetString("KPIsSecondOverlayTitle", resourceCulture);
            }
        }
        
        internal static string KPIsFinishPageText {
            get {
                return ResourceManager.GetString("KPIsFinishPageText", resourceCulture);
            }
        }
        
        internal static string NoConnectionPopupTitle {
            get {
                return ResourceManager.GetString("NoConnectionPopupTitle", resourceCulture);
            }
        }
        
        internal static string NoConnectionPopupText {
            get {
                return ResourceManager.GetString("NoConnectionPopupText", resourceCulture);
            }
        }
        
        internal static string FirmwareVersion {
            get {
                return ResourceManager.GetString("FirmwareVersion", resourceCulture);
            }
        }
        
        internal static string OpenSetupOverlayText {
            get {
                return ResourceManager.GetString("OpenSetupOverlayText", resourceCulture);
            }
        }
        
        internal static string SetupUpdatesOverlayText {
            get {
                return ResourceManager.GetString("SetupUpdatesOverlayText", resourceCulture);
            }
        }
        
        internal static string SetupClipSettingsOverlayText {
            get {
                return ResourceManager.GetString("SetupClipSettingsOverlayText", resourceCulture);
            }
        }
        
        internal static string FirmwareNoteTitle {
            get {
                return ResourceManager.GetString("FirmwareNoteTitle", resourceCulture);
            }
        }
        
        internal static string FirmwareNote1 {
            get {
                return ResourceManager.GetString("FirmwareNote1", resourceCulture);
            }
        }
        
        internal static string FirmwareNote2 {
            get {
                return ResourceManager.GetString("FirmwareNote2", resourceCulture);
            }
        }
        
        internal static string ProfilePageMenuItem {
            get {
                return ResourceManager.GetString("ProfilePageMenuItem", resourceCulture);
            }
        }
        
        internal static string CalibrateButtonDisabledText {
            get {
                return ResourceManager.GetString("CalibrateButtonDisabledText", resourceCulture);
            }
        }
        
        internal static string YouAreOffline {
            get {
                return ResourceManager.GetString("YouAreOffline", resourceCulture);
            }
        }
        
        internal static string NoDataConnectionText1 {
            get {
                return ResourceManager.GetString("NoDataConnectionText1", resourceCulture);
            }
        }
        
        internal static string NoDataConnectionText2 {
            get {
                return ResourceManager.GetString("NoDataConnectionText2", resourceCulture);
            }
        }
        
        internal static string ConnectionDeniedPopupTitle {
            get {
                return ResourceManager.GetString("ConnectionDeniedPopupTitle", resourceCulture);
            }
        }
        
        internal static string ConnectionDeniedPopupText {
            get {
                return ResourceManager.GetString("ConnectionDeniedPopupText", resourceCulture);
            }
        }
        
        internal static string OnboardingClipSetupTitle {
            get {
                return ResourceManager.GetString("OnboardingClipSetupTitle", resourceCulture);
            }
        }
        
        internal static string OnboardingClipSetupText {
            get {
                return ResourceManager.GetString("OnboardingClipSetupText", resourceCulture);
            }
        }
        
        internal static string OnboardingClipSetupNoteTitle {
            get {
                return ResourceManager.GetString("OnboardingClipSetupNoteTitle", resourceCulture);
            }
        }
        
        internal static string OnboardingClipSetupNoteText {
            get {
                return ResourceManager.GetString("OnboardingClipSetupNoteText", resourceCulture);
            }
        }
        
        internal static string TutorialsReminderPopupTitle {
            get {
                return ResourceManager.GetString("TutorialsReminderPopupTitle", resourceCulture);
            }
        }
        
        internal static string TutorialsReminderPopupText {
            get {
                return ResourceManager.GetString("TutorialsReminderPopupText", resourceCulture);
            }
        }
        
        internal static string TutorialsReminderPopupCheckboxText {
            get {
                return ResourceManager.GetString("TutorialsReminderPopupCheckboxText", resourceCulture);
            }
        }
        
        internal static string Tutorials {
            get {
                return ResourceManager.GetString("Tutorials", resourceCulture);
            }
        }
        
        internal static string PhoneNumber {
            get {
                return ResourceManager.GetString("PhoneNumber", resourceCulture);
            }
        }
        
        internal static string CardWellDoneText {
            get {
                return ResourceManager.GetString("CardWellDoneText", resourceCulture);
            }
        }
        
        internal static string OfficeFitness {
            get {
                return ResourceManager.GetString("OfficeFitness", resourceCulture);
            }
        }
        
        internal static string OfficeFitnessLegendNormal {
            get {
                return ResourceManager.GetString("OfficeFitnessLegendNormal", resourceCulture);
            }
        }
        
        internal static string OfficeFitnessLegendCoach {
            get {
                return ResourceManager.GetString("OfficeFitnessLegendCoach", resourceCulture);
            }
        }
        
        internal static string Currently {
            get {
                return ResourceManager.GetString("Currently", resourceCulture);
            }
        }
        
        internal static string CardTryAgainText {
            get {
                return ResourceManager.GetString("CardTryAgainText", resourceCulture);
            }
        }
        
        internal static string OfficeFitnessInfoPopupText {
            get {
                return ResourceManager.GetString("OfficeFitnessInfoPopupText", resourceCulture);
            }
        }
        
        internal static string Movements {
            get {
                return ResourceManager.GetString("Movements", resourceCulture);
            }
        }
        
        internal static string OfficeCoachCardTitle {
            get {
                return ResourceManager.GetString("OfficeCoachCardTitle", resourceCulture);
            }
        }
        
        internal static string OfficeCoachTabTitle {
            get {
                return ResourceManager.GetString("OfficeCoachTabTitle", resourceCulture);
            }
        }
        
        internal static string CoachMessageInfraNoMessages {
            get {
                return ResourceManager.GetString("CoachMessageInfraNoMessages", resourceCulture);
            }
        }
        
        internal static string CoachMessageInfraOfficeCoachPageOpenFirstTime {
            get {
                return ResourceManager.GetString("CoachMessageInfraOfficeCoachPageOpenFirstTime", resourceCulture);
            }
        }
        
        internal static string CoachMessageInfraNoClipPaired {
            get {
                return ResourceManager.GetString("CoachMessageInfraNoClipPaired", resourceCulture);
            }
        }
        
        internal static string CoachMessageInfraNoClipPairedButton {
            get {
                return ResourceManager.GetString("CoachMessageInfraNoClipPairedButton", resourceCulture);
            }
        }
        
        internal static string CoachMessageInfraNewClipFirmware {
            get {
                return ResourceManager.GetString("CoachMessageInfraNewClipFirmware", resourceCulture);
            }
        }
        
        internal static string CoachMessageInfraNewClipFirmwareButton {
            get {
                return ResourceManager.GetString("CoachMessageInfraNewClipFirmwareButton", resourceCulture);
            }
        }
        
        internal static string CoachMessageOfcCalibrationRequiredButton {
            get {
                return ResourceManager.GetString("CoachMessageOfcCalibrationRequiredButton", resourceCulture);
            }
        }
        
        internal static string CoachMessageOfcCalibrationDone {
            get {
                return ResourceManager.GetString("CoachMessageOfcCalibrationDone", resourceCulture);
            }
        }
        
        internal static string CoachMessageOfcPraiseMovements1 {
            get {
                return ResourceManager.GetString("CoachMessageOfcPraiseMovements1", resourceCulture);
            }
        }
        
        internal static string CoachMessageOfcPraiseMovements2 {
            get {
                return ResourceManager.GetString("CoachMessageOfcPraiseMovements2", resourceCulture);
            }
        }
        
        internal static string CoachMessageOfcPraiseMovements3 {
            get {
                return ResourceManager.GetString("CoachMessageOfcPraiseMovements3", resourceCulture);
            }
        }
        
        internal static string CoachMessageOfcPraiseSteps1 {
            get {
                return ResourceManager.GetString("CoachMessageOfcPraiseSteps1", resourceCulture);
            }
        }
        
        internal static string CoachMessageOfcPraiseSteps2 {
            get {
                return ResourceManager.GetString("CoachMessageOfcPraiseSteps2", resourceCulture);
            }
        }
        
        internal static string CoachMessageOfcPraiseUpright1 {
            get {
                return ResourceManager.GetString("CoachMessageOfcPraiseUpright1", resourceCulture);
            }
        }
        
        internal static string CoachMessageOfcPraiseUpright2 {
            get {
                return ResourceManager.GetString("CoachMessageOfcPraiseUpright2", resourceCulture);
            }
        }
        
        internal static string CoachMessageOfcPraiseLeanback1 {
            get {
                return ResourceManager.GetString("CoachMessageOfcPraiseLeanback1", resourceCulture);
            }
        }
        
        internal static string CoachMessageOfcPraiseLeanback2 {
            get {
                return ResourceManager.GetString("CoachMessageOfcPraiseLeanback2", resourceCulture);
            }
        }
        
        internal static string CoachMessageOfcFbDoMovements1 {
            get {
                return ResourceManager.GetString("CoachMessageOfcFbDoMovements1", resourceCulture);
            }
        }
        
        internal static string CoachMessageOfcFbDoMovements2 {
            get {
                return ResourceManager.GetString("CoachMessageOfcFbDoMovements2", resourceCulture);
            }
        }
        
        internal static string CoachMessageOfcFbDoMovements3 {
            get {
                return ResourceManager.GetString("CoachMessageOfcFbDoMovements3", resourceCulture);
            }
        }
        
        internal static string CoachMessageOfcFbDoMovements4 {
            get {
                return ResourceManager.GetString("CoachMessageOfcFbDoMovements4", resourceCulture);
            }
        }
        
        internal static string CoachMessageOfcFbDoMovements5 {
            get {
                return ResourceManager.GetString("CoachMessageOfcFbDoMovements5", resourceCulture);
            }
        }
        
        internal static string CoachMessageOfcFbDoSteps1 {
            get {
                return ResourceManager.GetString("CoachMessageOfcFbDoSteps1", resourceCulture);
            }
        }
        
        internal static string CoachMessageOfcFbDoSteps2 {
            get {
                return ResourceManager.GetString("CoachMessageOfcFbDoSteps2", resourceCulture);
            }
        }
        
        internal static string CoachMessageOfcFbDoSteps3 {
            get {
                return ResourceManager.GetString("CoachMessageOfcFbDoSteps3", resourceCulture);
            }
        }
        
        internal static string CoachMessageOfcFbDoSteps4 {
            get {
                return ResourceManager.GetString("CoachMessageOfcFbDoSteps4", resourceCulture);
            }
        }
        
        internal static string CoachMessageOfcDoMovements1 {
            get {
                return ResourceManager.GetString("CoachMessageOfcDoMovements1", resourceCulture);
            }
        }
        
        internal static string CoachMessageOfcDoMovements2 {
            get {
                return ResourceManager.GetString("CoachMessageOfcDoMovements2", resourceCulture);
            }
        }
        
        internal static string CoachMessageOfcDoMovements3 {
            get {
                return ResourceManager.GetString("CoachMessageOfcDoMovements3", resourceCulture);
            }
        }
        
        internal static string CoachMessageOfcDoMovements4 {
            get {
                return ResourceManager.GetString("CoachMessageOfcDoMovements4", resourceCulture);
            }
        }
        
        internal static string CoachMessageOfcDoMovements5 {
            get {
                return ResourceManager.GetString("CoachMessageOfcDoMovements5", resourceCulture);
            }
        }
        
        internal static string CoachMessageOfcDoMovements6 {
            get {
                return ResourceManager.GetString("CoachMessageOfcDoMovements6", resourceCulture);
            }
        }
        
        internal static string CoachMessageOfcDoSteps1 {
            get {
                return ResourceManager.GetString("CoachMessageOfcDoSteps1", resourceCulture);
            }
        }
        
        internal static string CoachMessageOfcDoSteps2 {
            get {
                return ResourceManager.GetString("CoachMessageOfcDoSteps2", resourceCulture);
            }
        }
        
        internal static string CoachMessageOfcDoSteps3 {
            get {
                return ResourceManager.GetString("CoachMessageOfcDoSteps3", resourceCulture);
            }
        }
        
        internal static string CoachMessageOfcDoSteps4 {
            get {
                return ResourceManager.GetString("CoachMessageOfcDoSteps4", resourceCulture);
            }
        }
        
        internal static string CoachMessageOfcDoSteps5 {
            get {
                return ResourceManager.GetString("CoachMessageOfcDoSteps5", resourceCulture);
            }
        }
        
        internal static string CoachMessageOfcDoSteps6 {
            get {
                return ResourceManager.GetString("CoachMessageOfcDoSteps6", resourceCulture);
            }
        }
        
        internal static string CoachMessageOfcDoUpright1 {
            get {
                return ResourceManager.GetString("CoachMessageOfcDoUpright1", resourceCulture);
            }
        }
        
        internal static string CoachMessageOfcDoUpright2 {
            get {
                return ResourceManager.GetString("CoachMessageOfcDoUpright2", resourceCulture);
            }
        }
        
        internal static string CoachMessageOfcDoLeanback1 {
            get {
                return ResourceManager.GetString("CoachMessageOfcDoLeanback1", resourceCulture);
            }
        }
        
        internal static string CoachMessageOfcDoLeanback2 {
            get {
                return ResourceManager.GetString("CoachMessageOfcDoLeanback2", resourceCulture);
            }
        }
        
        internal static string CoachMessageOfcDoLeanback3 {
            get {
                return ResourceManager.GetString("CoachMessageOfcDoLeanback3", resourceCulture);
            }
        }
        
        internal static string CoachMessageOfcDoLeanback4 {
            get {
                return ResourceManager.GetString("CoachMessageOfcDoLeanback4", resourceCulture);
            }
        }
        
        internal static string CoachMessageOfcYouAreFit1 {
            get {
                return ResourceManager.GetString("CoachMessageOfcYouAreFit1", resourceCulture);
            }
        }
        
        internal static string CoachMessageOfcYouAreFit2 {
            get {
                return ResourceManager.GetString("CoachMessageOfcYouAreFit2", resourceCulture);
            }
        }
        
        internal static string CoachMessageOfcYouAreFit3 {
            get {
                return ResourceManager.GetString("CoachMessageOfcYouAreFit3", resourceCulture);
            }
        }
        
        internal static string CoachMessageOfcYouAreFit4 {
            get {
                return ResourceManager.GetString("CoachMessageOfcYouAreFit4", resourceCulture);
            }
        }
        
        internal static string CoachMessageOfcYouAreFit5 {
            get {
                return ResourceManager.GetString("CoachMessageOfcYouAreFit5", resourceCulture);
            }
        }
        
        internal static string CoachMessageOfcYouAreFit6 {
            get {
                return ResourceManager.GetString("CoachMessageOfcYouAreFit6", resourceCulture);
            }
        }
        
        internal static string CoachMessageOfcYouAreFit7 {
            get {
                return ResourceManager.GetString("CoachMessageOfcYouAreFit7", resourceCulture);
            }
        }
        
        internal static string CoachMessageOfcNothingToSay1 {
            get {
                return ResourceManager.GetString("CoachMessageOfcNothingToSay1", resourceCulture);
            }
        }
        
        internal static string CoachMessageOfcNothingToSay2 {
            get {
                return ResourceManager.GetString("CoachMessageOfcNothingToSay2", resourceCulture);
            }
        }
        
        internal static string CoachMessageOfcNothingToSay3 {
            get {
                return ResourceManager.GetString("CoachMessageOfcNothingToSay3", resourceCulture);
            }
        }
        
        internal static string CoachMessageOfcNothingToSay4 {
            get {
                return ResourceManager.GetString("CoachMessageOfcNothingToSay4", resourceCulture);
            }
        }
        
        internal static string CoachMessageOfcNothingToSay5 {
            get {
                return ResourceManager.GetString("CoachMessageOfcNothingToSay5", resourceCulture);
            }
        }
        
        internal static string CoachMessageOfcNothingToSay6 {
            get {
                return ResourceManager.GetString("CoachMessageOfcNothingToSay6", resourceCulture);
            }
        }
        
        internal static string CoachMessageOfcNothingToSay7 {
            get {
                return ResourceManager.GetString("CoachMessageOfcNothingToSay7", resourceCulture);
            }
        }
        
        internal static string CoachMessageOfcNothingToSay8 {
            get {
                return ResourceManager.GetString("CoachMessageOfcNothingToSay8", resourceCulture);
            }
        }
        
        internal static string CoachMessageOfcNothingToSay9 {
            get {
                return ResourceManager.GetString("CoachMessageOfcNothingToSay9", resourceCulture);
            }
        }
        
        internal static string CoachMessageOfcNothingToSay10 {
            get {
                return ResourceManager.GetString("CoachMessageOfcNothingToSay10", resourceCulture);
            }
        }
        
        internal static string CoachMessageOfcNothingToSay11 {
            get {
                return ResourceManager.GetString("CoachMessageOfcNothingToSay11", resourceCulture);
            }
        }
        
        internal static string CalibrationTitle {
            get {
                return ResourceManager.GetString("CalibrationTitle", resourceCulture);
            }
        }
        
        internal static string FeedbackCardCountTitle {
            get {
                return ResourceManager.GetString("FeedbackCardCountTitle", resourceCulture);
            }
        }
        
        internal static string FeedbackCardCountdownTitle {
            get {
                return ResourceManager.GetString("FeedbackCardCountdownTitle", resourceCulture);
            }
        }
        
        internal static string PostureCardTitle {
            get {
                return ResourceManager.GetString("PostureCardTitle", resourceCulture);
            }
        }
        
        internal static string PostureCardText {
            get {
                return ResourceManager.GetString("PostureCardText", resourceCulture);
            }
        }
        
        internal static string СountdownCalibrationСardTitle {
            get {
                return ResourceManager.GetString("СountdownCalibrationСardTitle", resourceCulture);
            }
        }
        
        internal static string CoachPostureCalibrationText {
            get {
                return ResourceManager.GetString("CoachPostureCalibrationText", resourceCulture);
            }
        }
        
        internal static string Failures {
            get {
                return ResourceManager.GetString("Failures", resourceCulture);
            }
        }
        
        internal static string Open {
            get {
                return ResourceManager.GetString("Open", resourceCulture);
            }
        }
        
        internal static string СountdownСardTitle {
            get {
                return ResourceManager.GetString("СountdownСardTitle", resourceCulture);
            }
        }
        
        internal static string Stop {
            get {
                return ResourceManager.GetString("Stop", resourceCulture);
            }
        }
        
        internal static string CoachPostureChallengeGameText {
            get {
                return ResourceManager.GetString("CoachPostureChallengeGameText", resourceCulture);
            }
        }
        
        internal static string PostureCardOutOfText {
            get {
                return ResourceManager.GetString("PostureCardOutOfText", resourceCulture);
            }
        }
        
        internal static string PostureCardPointsText {
            get {
                return ResourceManager.GetString("PostureCardPointsText", resourceCulture);
            }
        }
        
        internal static string CoachPostureComplitedText {
            get {
                return ResourceManager.GetString("CoachPostureComplitedText", resourceCulture);
            }
        }
        
        internal static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        internal static string OfficeFitnessDetailsText1 {
            get {
                return ResourceManager.GetString("OfficeFitnessDetailsText1", resourceCulture);
            }
        }
        
        internal static string OfficeFitnessDetailsText2 {
            get {
                return ResourceManager.GetString("OfficeFitnessDetailsText2", resourceCulture);
            }
        }
        
        internal static string OfficeFitnessDetailsSpeechBaloonNormalText {
            get {
                return ResourceManager.GetString("OfficeFitnessDetailsSpeechBaloonNormalText", resourceCulture);
            }
        }
        
        internal static string OfficeFitnessDetailsSpeechBaloonCoachText {
            get {
                return ResourceManager.GetString("OfficeFitnessDetailsSpeechBaloonCoachText", resourceCulture);
            }
        }
        
        internal static string NorbeTiaDetailsHeader {
            get {
                return ResourceManager.GetString("NorbeTiaDetailsHeader", resourceCulture);
            }
        }
        
        internal static string NorbeTiaDetailsText1 {
            get {
                return ResourceManager.GetString("NorbeTiaDetailsText1", resourceCulture);
            }
        }
        
        internal static string NorbeTiaDetailsText2 {
            get {
                return ResourceManager.GetString("NorbeTiaDetailsText2", resourceCulture);
            }
        }
        
        internal static string NorbeTiaDetailsText3 {
            get {
                return ResourceManager.GetString("NorbeTiaDetailsText3", resourceCulture);
            }
        }
        
        internal static string BiofeedbackDetailsHeader {
            get {
                return ResourceManager.GetString("BiofeedbackDetailsHeader", resourceCulture);
            }
        }
        
        internal static string BiofeedbackDetailsText1 {
            get {
                return ResourceManager.GetString("BiofeedbackDetailsText1", resourceCulture);
            }
        }
        
        internal static string MovementsDetailsHeader {
            get {
                return ResourceManager.GetString("MovementsDetailsHeader", resourceCulture);
            }
        }
        
        internal static string MovementsDetailsText1 {
            get {
                return ResourceManager.GetString("MovementsDetailsText1", resourceCulture);
            }
        }
        
        internal static string MovementsDetailsText2 {
            get {
                return ResourceManager.GetString("MovementsDetailsText2", resourceCulture);
            }
        }
        
        internal static string StepsDetailsHeader {
            get {
                return ResourceManager.GetString("StepsDetailsHeader", resourceCulture);
            }
        }
        
        internal static string StepsDetailsText1 {
            get {
                return ResourceManager.GetString("StepsDetailsText1", resourceCulture);
            }
        }
        
        internal static string StepsDetailsText2 {
            get {
                return ResourceManager.GetString("StepsDetailsText2", resourceCulture);
            }
        }
        
        internal static string StepsDetailsText3 {
            get {
                return ResourceManager.GetString("StepsDetailsText3", resourceCulture);
            }
        }
        
        internal static string UprightPhasesDetailsHeader {
            get {
                return ResourceManager.GetString("UprightPhasesDetailsHeader", resourceCulture);
            }
        }
        
        internal static string UprightPhasesDetailsText1 {
            get {
                return ResourceManager.GetString("UprightPhasesDetailsText1", resourceCulture);
            }
        }
        
        internal static string UprightPhasesDetailsText2 {
            get {
                return ResourceManager.GetString("UprightPhasesDetailsText2", resourceCulture);
            }
        }
        
        internal static string LeanbacksDetailsHeader {
            get {
                return ResourceManager.GetString("LeanbacksDetailsHeader", resourceCulture);
            }
        }
        
        internal static string LeanbacksDetailsText1 {
            get {
                return ResourceManager.GetString("LeanbacksDetailsText1", resourceCulture);
            }
        }
        
        internal static string LeanbacksDetailsText2 {
            get {
                return ResourceManager.GetString("LeanbacksDetailsText2", resourceCulture);
            }
        }
        
        internal static string CoachBackMobilisationCalibrationText {
            get {
                return ResourceManager.GetString("CoachBackMobilisationCalibrationText", resourceCulture);
            }
        }
        
        internal static string BackMobilisationCardTitle {
            get {
                return ResourceManager.GetString("BackMobilisationCardTitle", resourceCulture);
            }
        }
        
        internal static string BackMobilisationCardText {
            get {
                return ResourceManager.GetString("BackMobilisationCardText", resourceCulture);
            }
        }
        
        internal static string BackMobilisationStretchRight {
            get {
                return ResourceManager.GetString("BackMobilisationStretchRight", resourceCulture);
            }
        }
        
        internal static string BackMobilisationHoldPosition {
            get {
                return ResourceManager.GetString("BackMobilisationHoldPosition", resourceCulture);
            }
        }
        
        internal static string BackMobilisationStretchLeft {
            get {
                return ResourceManager.GetString("BackMobilisationStretchLeft", resourceCulture);
            }
        }
        
        internal static string BackMobilisationFinishText {
            get {
                return ResourceManager.GetString("BackMobilisationFinishText", resourceCulture);
            }
        }
        
        internal static string CancelUpper {
            get {
                return ResourceManager.GetString("CancelUpper", resourceCulture);
            }
        }
        
        internal static string BackMobilisationFinishResultText {
            get {
                return ResourceManager.GetString("BackMobilisationFinishResultText", resourceCulture);
            }
        }
        
        internal static string ChallengeCancelButtonText {
            get {
                return ResourceManager.GetString("ChallengeCancelButtonText", resourceCulture);
            }
        }
        
        internal static string OfficeFitnessRange1Title {
            get {
                return ResourceManager.GetString("OfficeFitnessRange1Title", resourceCulture);
            }
        }
        
        internal static string OfficeFitnessSlide1Range1Text {
            get {
                return ResourceManager.GetString("OfficeFitnessSlide1Range1Text", resourceCulture);
            }
        }
        
        internal static string OfficeFitnessSlide2Range1Text {
            get {
                return ResourceManager.GetString("OfficeFitnessSlide2Range1Text", resourceCulture);
            }
        }
        
        internal static string OfficeFitnessRange2Title {
            get {
                return ResourceManager.GetString("OfficeFitnessRange2Title", resourceCulture);
            }
        }
        
        internal static string OfficeFitnessSlide1Range2Text {
            get {
                return ResourceManager.GetString("OfficeFitnessSlide1Range2Text", resourceCulture);
            }
        }
        
        internal static string OfficeFitnessSlide2Range2Text {
            get {
                return ResourceManager.GetString("OfficeFitnessSlide2Range2Text", resourceCulture);
            }
        }
        
        internal static string OfficeFitnessRange3Title {
            get {
                return ResourceManager.GetString("OfficeFitnessRange3Title", resourceCulture);
            }
        }
        
        internal static string OfficeFitnessSlide1Range3Text {
            get {
                return ResourceManager.GetString("OfficeFitnessSlide1Range3Text", resourceCulture);
            }
        }
        
        internal static string OfficeFitnessSlide2Range3Text {
            get {
                return ResourceManager.GetString("OfficeFitnessSlide2Range3Text", resourceCulture);
            }
        }
        
        internal static string OfficeFitnessSlide1Header {
            get {
                return ResourceManager.GetString("OfficeFitnessSlide1Header", resourceCulture);
            }
        }
        
        internal static string LaterUpper {
            get {
                return ResourceManager.GetString("LaterUpper", resourceCulture);
            }
        }
        
        internal static string OfficeFitnessSlide1NotConnectedTitle {
            get {
                return ResourceManager.GetString("OfficeFitnessSlide1NotConnectedTitle", resourceCulture);
            }
        }
        
        internal static string OfficeFitnessSlide1NotConnectedText {
            get {
                return ResourceManager.GetString("OfficeFitnessSlide1NotConnectedText", resourceCulture);
            }
        }
        
        internal static string OfficeCoachBackMobilizationAttachedMessage {
            get {
                return ResourceManager.GetString("OfficeCoachBackMobilizationAttachedMessage", resourceCulture);
            }
        }
        
        internal static string OfficeCoachDoUprightMessage {
            get {
                return ResourceManager.GetString("OfficeCoachDoUprightMessage", resourceCulture);
            }
        }
        
        internal static string BackMobilisationLeanForward {
            get {
                return ResourceManager.GetString("BackMobilisationLeanForward", resourceCulture);
            }
        }
        
        internal static string BackMobilisationLeanForwardFinishText {
            get {
                return ResourceManager.GetString("BackMobilisationLeanForwardFinishText", resourceCulture);
            }
        }
        
        internal static string BackMobilisationLeanForwardCardText {
            get {
                return ResourceManager.GetString("BackMobilisationLeanForwardCardText", resourceCulture);
            }
        }
        
        internal static string StatisticsEvaluationOfficeFitnessTitle {
            get {
                return ResourceManager.GetString("StatisticsEvaluationOfficeFitnessTitle", resourceCulture);
            }
        }
        
        internal static string StatisticsTrainingLegend {
            get {
                return ResourceManager.GetString("StatisticsTrainingLegend", resourceCulture);
            }
        }
        
        internal static string StatisticsEvaluationTrainingSessions {
            get {
                return ResourceManager.GetString("StatisticsEvaluationTrainingSessions", resourceCulture);
            }
        }
        
        internal static string StatisticsEvaluationTrainingSessionsCompleted {
            get {
                return ResourceManager.GetString("StatisticsEvaluationTrainingSessionsCompleted", resourceCulture);
            }
        }
        
        internal static string StatisticsEvaluationWearingTitle {
            get {
                return ResourceManager.GetString("StatisticsEvaluationWearingTitle", resourceCulture);
            }
        }
        
        internal static string StatisticsEvaluationWearingBottom {
            get {
                return ResourceManager.GetString("StatisticsEvaluationWearingBottom", resourceCulture);
            }
        }
        
        internal static string StatisticsEvaluationHighestOfficeFitnessTitle {
            get {
                return ResourceManager.GetString("StatisticsEvaluationHighestOfficeFitnessTitle", resourceCulture);
            }
        }
        
        internal static string StatisticsEvaluationOfficeFitnessBottom {
            get {
                return ResourceManager.GetString("StatisticsEvaluationOfficeFitnessBottom", resourceCulture);
            }
        }
        
        internal static string CoachMessageOfcCalibrationRequired {
            get {
                return ResourceManager.GetString("CoachMessageOfcCalibrationRequired", resourceCulture);
            }
        }
        
        internal static string StatisticsEvaluationAtText {
            get {
                return ResourceManager.GetString("StatisticsEvaluationAtText", resourceCulture);
            }
        }
        
        internal static string StatisticsTabItemStatisticsTitle {
            get {
                return ResourceManager.GetString("StatisticsTabItemStatisticsTitle", resourceCulture);
            }
        }
        
        internal static string StatisticsTabItemDetailsTitle {
            get {
                return ResourceManager.GetString("StatisticsTabItemDetailsTitle", resourceCulture);
            }
        }
        
        internal static string SynchronizationOfData {
            get {
                return ResourceManager.GetString("SynchronizationOfData", resourceCulture);
            }
        }
        
        internal static string StandUpPopupTitle {
            get {
                return ResourceManager.GetString("StandUpPopupTitle", resourceCulture);
            }
        }
        
        internal static string StandUpPopupText {
            get {
                return ResourceManager.GetString("StandUpPopupText", resourceCulture);
            }
        }
        
        internal static string BackMobilisationLeanBackward {
            get {
                return ResourceManager.GetString("BackMobilisationLeanBackward", resourceCulture);
            }
        }
        
        internal static string StatisticsInfoPopupTitle {
            get {
                return ResourceManager.GetString("StatisticsInfoPopupTitle", resourceCulture);
            }
        }
        
        internal static string CoachBackMobilisationStandingCalibrationText {
            get {
                return ResourceManager.GetString("CoachBackMobilisationStandingCalibrationText", resourceCulture);
            }
        }
        
        internal static string UprightChallengeHint1 {
            get {
                return ResourceManager.GetString("UprightChallengeHint1", resourceCulture);
            }
        }
        
        internal static string UprightChallengeHint2 {
            get {
                return ResourceManager.GetString("UprightChallengeHint2", resourceCulture);
            }
        }
        
        internal static string StretchingChallengeHint1 {
            get {
                return ResourceManager.GetString("StretchingChallengeHint1", resourceCulture);
            }
        }
        
        internal static string ExerciseHintTitle {
            get {
                return ResourceManager.GetString("ExerciseHintTitle", resourceCulture);
            }
        }
        
        internal static string StatisticsEvaluationDaysOfWeek {
            get {
                return ResourceManager.GetString("StatisticsEvaluationDaysOfWeek", resourceCulture);
            }
        }
        
        internal static string MondayFirstSymbol {
            get {
                return ResourceManager.GetString("MondayFirstSymbol", resourceCulture);
            }
        }
        
        internal static string TuesdayFirstSymbol {
            get {
                return ResourceManager.GetString("TuesdayFirstSymbol", resourceCulture);
            }
        }
        
        internal static string WednesdayFirstSymbol {
            get {
                return ResourceManager.GetString("WednesdayFirstSymbol", resourceCulture);
            }
        }
        
        internal static string ThursdayFirstSymbol {
            get {
                return ResourceManager.GetString("ThursdayFirstSymbol", resourceCulture);
            }
        }
        
        internal static string FridayFirstSymbol {
            get {
                return ResourceManager.GetString("FridayFirstSymbol", resourceCulture);
            }
        }
        
        internal static string SaturdayFirstSymbol {
            get {
                return ResourceManager.GetString("SaturdayFirstSymbol", resourceCulture);
            }
        }
        
        internal static string SundayFirstSymbol {
            get {
                return ResourceManager.GetString("SundayFirstSymbol", resourceCulture);
            }
        }
        
        internal static string StatisticsHighestOfficeFitnessWeekTitle {
            get {
                return ResourceManager.GetString("StatisticsHighestOfficeFitnessWeekTitle", resourceCulture);
            }
        }
        
        internal static string StatisticsLowestOfficeFitnessWeekTitle {
            get {
                return ResourceManager.GetString("StatisticsLowestOfficeFitnessWeekTitle", resourceCulture);
            }
        }
        
        internal static string StatisticsEvaluationHoursOfDay {
            get {
                return ResourceManager.GetString("StatisticsEvaluationHoursOfDay", resourceCulture);
            }
        }
        
        internal static string LeaningForwardChallengeHint1 {
            get {
                return ResourceManager.GetString("LeaningForwardChallengeHint1", resourceCulture);
            }
        }
        
        internal static string LeaningForwardChallengeHint2 {
            get {
                return ResourceManager.GetString("LeaningForwardChallengeHint2", resourceCulture);
            }
        }
        
        internal static string LeaningBackwardChallengeHint1 {
            get {
                return ResourceManager.GetString("LeaningBackwardChallengeHint1", resourceCulture);
            }
        }
        
        internal static string StretchingChallengeHint2 {
            get {
                return ResourceManager.GetString("StretchingChallengeHint2", resourceCulture);
            }
        }
        
        internal static string StatisticsInfoPopupText {
            get {
                return ResourceManager.GetString("StatisticsInfoPopupText", resourceCulture);
            }
        }
        
        internal static string BackMobilisationLeanBackwardFinishText {
            get {
                return ResourceManager.GetString("BackMobilisationLeanBackwardFinishText", resourceCulture);
            }
        }
        
        internal static string StatisticsEvaluationWeekWearingTitle {
            get {
                return ResourceManager.GetString("StatisticsEvaluationWeekWearingTitle", resourceCulture);
            }
        }
        
        internal static string Time {
            get {
                return ResourceManager.GetString("Time", resourceCulture);
            }
        }
        
        internal static string ExerciseOverviewTitle {
            get {
                return ResourceManager.GetString("ExerciseOverviewTitle", resourceCulture);
            }
        }
        
        internal static string Favorites {
            get {
                return ResourceManager.GetString("Favorites", resourceCulture);
            }
        }
        
        internal static string SensorExercisesTitle {
            get {
                return ResourceManager.GetString("SensorExercisesTitle", resourceCulture);
            }
        }
        
        internal static string CompensationExercisesTitle {
            get {
                return ResourceManager.GetString("CompensationExercisesTitle", resourceCulture);
            }
        }
        
        internal static string RecommendedExercisesTitle {
            get {
                return ResourceManager.GetString("RecommendedExercisesTitle", resourceCulture);
            }
        }
        
        internal static string Neck {
            get {
                return ResourceManager.GetString("Neck", resourceCulture);
            }
        }
        
        internal static string Shoulder {
            get {
                return ResourceManager.GetString("Shoulder", resourceCulture);
            }
        }
        
        internal static string LowerBack {
            get {
                return ResourceManager.GetString("LowerBack", resourceCulture);
            }
        }
        
        internal static string VibrationIntensityLowButton {
            get {
                return ResourceManager.GetString("VibrationIntensityLowButton", resourceCulture);
            }
        }
        
        internal static string VibrationIntensityMediumButton {
            get {
                return ResourceManager.GetString("VibrationIntensityMediumButton", resourceCulture);
            }
        }
        
        internal static string VibrationIntensityHighButton {
            get {
                return ResourceManager.GetString("VibrationIntensityHighButton", resourceCulture);
            }
        }
        
        internal static string VibrationIntensitySettingTitle {
            get {
                return ResourceManager.GetString("VibrationIntensitySettingTitle", resourceCulture);
            }
        }
        
        internal static string Exercises {
            get {
                return ResourceManager.GetString("Exercises", resourceCulture);
            }
        }
        
        internal static string UprightChallenge {
            get {
                return ResourceManager.GetString("UprightChallenge", resourceCulture);
            }
        }
        
        internal static string LateralStretching {
            get {
                return ResourceManager.GetString("LateralStretching", resourceCulture);
            }
        }
        
        internal static string StretchingLowerBack {
            get {
                return ResourceManager.GetString("StretchingLowerBack", resourceCulture);
            }
        }
        
        internal static string StretchingHipFlexor {
            get {
                return ResourceManager.GetString("StretchingHipFlexor", resourceCulture);
            }
        }
        
        internal static string NeckStretching {
            get {
                return ResourceManager.GetString("NeckStretching", resourceCulture);
            }
        }
        
        internal static string CervicalSpineMobilization {
            get {
                return ResourceManager.GetString("CervicalSpineMobilization", resourceCulture);
            }
        }
        
        internal static string CervicalSpineRetraction {
            get {
                return ResourceManager.GetString("CervicalSpineRetraction", resourceCulture);
            }
        }
        
        internal static string StretchingSpineInFlexion {
            get {
                return ResourceManager.GetString("StretchingSpineInFlexion", resourceCulture);
            }
        }
        
        internal static string StretchingSpineInExtension {
            get {
                return ResourceManager.GetString("StretchingSpineInExtension", resourceCulture);
            }
        }
        
        internal static string SpineRotation {
            get {
                return ResourceManager.GetString("SpineRotation", resourceCulture);
            }
        }
        
        internal static string SpineFlexion {
            get {
                return ResourceManager.GetString("SpineFlexion", resourceCulture);
            }
        }
        
        internal static string StretchingBackMuscles {
            get {
                return ResourceManager.GetString("StretchingBackMuscles", resourceCulture);
            }
        }
        
        internal static string MusclePusher {
            get {
                return ResourceManager.GetString("MusclePusher", resourceCulture);
            }
        }
        
        internal static string NeckStretchingHint1 {
            get {
                return ResourceManager.GetString("NeckStretchingHint1", resourceCulture);
            }
        }
        
        internal static string NeckStretchingHint2 {
            get {
                return ResourceManager.GetString("NeckStretchingHint2", resourceCulture);
            }
        }
        
        internal static string NeckStretchingHint3 {
            get {
                return ResourceManager.GetString("NeckStretchingHint3", resourceCulture);
            }
        }
        
        internal static string CervicalSpineMobilizationHint1 {
            get {
                return ResourceManager.GetString("CervicalSpineMobilizationHint1", resourceCulture);
            }
        }
        
        internal static string CervicalSpineMobilizationHint2 {
            get {
                return ResourceManager.GetString("CervicalSpineMobilizationHint2", resourceCulture);
            }
        }
        
        internal static string CervicalSpineMobilizationHint3 {
            get {
                return ResourceManager.GetString("CervicalSpineMobilizationHint3", resourceCulture);
            }
        }
        
        internal static string CervicalSpineRetractionHint1 {
            get {
                return ResourceManager.GetString("CervicalSpineRetractionHint1", resourceCulture);
            }
        }
        
        internal static string CervicalSpineRetractionHint2 {
            get {
                return ResourceManager.GetString("CervicalSpineRetractionHint2", resourceCulture);
            }
        }
        
        internal static string CervicalSpineRetractionHint3 {
            get {
                return ResourceManager.GetString("CervicalSpineRetractionHint3", resourceCulture);
            }
        }
        
        internal static string StretchingSpineInFlexionHint1 {
            get {
                return ResourceManager.GetString("StretchingSpineInFlexionHint1", resourceCulture);
            }
        }
        
        internal static string StretchingSpineInFlexionHint2 {
            get {
                return ResourceManager.GetString("StretchingSpineInFlexionHint2", resourceCulture);
            }
        }
        
        internal static string StretchingSpineInFlexionHint3 {
            get {
                return ResourceManager.GetString("StretchingSpineInFlexionHint3", resourceCulture);
            }
        }
        
        internal static string StretchingSpineInExtensionHint1 {
            get {
                return ResourceManager.GetString("StretchingSpineInExtensionHint1", resourceCulture);
            }
        }
        
        internal static string StretchingSpineInExtensionHint2 {
            get {
                return ResourceManager.GetString("StretchingSpineInExtensionHint2", resourceCulture);
            }
        }
        
        internal static string StretchingSpineInExtensionHint3 {
            get {
                return ResourceManager.GetString("StretchingSpineInExtensionHint3", resourceCulture);
            }
        }
        
        internal static string SpineRotationHint1 {
            get {
                return ResourceManager.GetString("SpineRotationHint1", resourceCulture);
            }
        }
        
        internal static string SpineRotationHint2 {
            get {
                return ResourceManager.GetString("SpineRotationHint2", resourceCulture);
            }
        }
        
        internal static string SpineRotationHint3 {
            get {
                return ResourceManager.GetString("SpineRotationHint3", resourceCulture);
            }
        }
        
        internal static string SpineFlexionHint1 {
            get {
                return ResourceManager.GetString("SpineFlexionHint1", resourceCulture);
            }
        }
        
        internal static string SpineFlexionHint2 {
            get {
                return ResourceManager.GetString("SpineFlexionHint2", resourceCulture);
            }
        }
        
        internal static string SpineFlexionHint3 {
            get {
                return ResourceManager.GetString("SpineFlexionHint3", resourceCulture);
            }
        }
        
        internal static string StretchingBackMusclesHint1 {
            get {
                return ResourceManager.GetString("StretchingBackMusclesHint1", resourceCulture);
            }
        }
        
        internal static string StretchingBackMusclesHint2 {
            get {
                return ResourceManager.GetString("StretchingBackMusclesHint2", resourceCulture);
            }
        }
        
        internal static string StretchingBackMusclesHint3 {
            get {
                return ResourceManager.GetString("StretchingBackMusclesHint3", resourceCulture);
            }
        }
        
        internal static string MusclePusherHint1 {
            get {
                return ResourceManager.GetString("MusclePusherHint1", resourceCulture);
            }
        }
        
        internal static string MusclePusherHint2 {
            get {
                return ResourceManager.GetString("MusclePusherHint2", resourceCulture);
            }
        }
        
        internal static string MusclePusherHint3 {
            get {
                return ResourceManager.GetString("MusclePusherHint3", resourceCulture);
            }
        }
        
        internal static string ClipSettingsPopupOnOffTextShake {
            get {
                return ResourceManager.GetString("ClipSettingsPopupOnOffTextShake", resourceCulture);
            }
        }
        
        internal static string ActivationPatternHoldButton {
            get {
                return ResourceManager.GetString("ActivationPatternHoldButton", resourceCulture);
            }
        }
        
        internal static string ActivationPatternShakeButton {
            get {
                return ResourceManager.GetString("ActivationPatternShakeButton", resourceCulture);
            }
        }
        
        internal static string ActivationPatternClipSettingsTitle {
            get {
                return ResourceManager.GetString("ActivationPatternClipSettingsTitle", resourceCulture);
            }
        }
        
        internal static string ActivationPatternInfoPopupTitle {
            get {
                return ResourceManager.GetString("ActivationPatternInfoPopupTitle", resourceCulture);
            }
        }
        
        internal static string ActivationPatternInfoPopupText {
            get {
                return ResourceManager.GetString("ActivationPatternInfoPopupText", resourceCulture);
            }
        }
        
        internal static string BluetoothDeactivated {
            get {
                return ResourceManager.GetString("BluetoothDeactivated", resourceCulture);
            }
        }
        
        internal static string PostureFeedback {
            get {
                return ResourceManager.GetString("PostureFeedback", resourceCulture);
            }
        }
        
        internal static string MotionFeedback {
            get {
                return ResourceManager.GetString("MotionFeedback", resourceCulture);
            }
        }
        
        internal static string PostureFeedbackSelectionText {
            get {
                return ResourceManager.GetString("PostureFeedbackSelectionText", resourceCulture);
            }
        }
        
        internal static string BiofeedbackChangedSnackbarText {
            get {
                return ResourceManager.GetString("BiofeedbackChangedSnackbarText", resourceCulture);
            }
        }
        
        internal static string CalibrationMessage {
            get {
                return ResourceManager.GetString("CalibrationMessage", resourceCulture);
            }
        }
        
        internal static string CalibrationSlide1 {
            get {
                return ResourceManager.GetString("CalibrationSlide1", resourceCulture);
            }
        }
        
        internal static string CalibrationSlide2 {
            get {
                return ResourceManager.GetString("CalibrationSlide2", resourceCulture);
            }
        }
        
        internal static string CalibrationInvitationText {
            get {
                return ResourceManager.GetString("CalibrationInvitationText", resourceCulture);
            }
        }
        
        internal static string ClipNotConnectedSnackbarText {
            get {
                return ResourceManager.GetString("ClipNotConnectedSnackbarText", resourceCulture);
            }
        }
        
        internal static string ResetClipTitle {
            get {
                return ResourceManager.GetString("ResetClipTitle", resourceCulture);
            }
        }
        
        internal static string Reset {
            get {
                return ResourceManager.GetString("Reset", resourceCulture);
            }
        }
        
        internal static string ResetClipPopupTitle {
            get {
                return ResourceManager.GetString("ResetClipPopupTitle", resourceCulture);
            }
        }
        
        internal static string ResetClipPopupText {
            get {
                return ResourceManager.GetString("ResetClipPopupText", resourceCulture);
            }
        }
        
        internal static string ResetClipSnackbarText {
            get {
                return ResourceManager.GetString("ResetClipSnackbarText", resourceCulture);
            }
        }
        
        internal static string CalibrationRequiredSnackbarText {
            get {
                return ResourceManager.GetString("CalibrationRequiredSnackbarText", resourceCulture);
            }
        }
        
        internal static string LEDRedShortLastingTrigger {
            get {
                return ResourceManager.GetString("LEDRedShortLastingTrigger", resourceCulture);
            }
        }
        
        internal static string LEDRedShortLastingExplanation {
            get {
                return ResourceManager.GetString("LEDRedShortLastingExplanation", resourceCulture);
            }
        }
        
        internal static string LEDRedBlinkingTrigger {
            get {
                return ResourceManager.GetString("LEDRedBlinkingTrigger", resourceCulture);
            }
        }
        
        internal static string LEDGreenLongLastingTrigger {
            get {
                return ResourceManager.GetString("LEDGreenLongLastingTrigger", resourceCulture);
            }
        }
        
        internal static string LEDGreenLongLastingExplanation {
            get {
                return ResourceManager.GetString("LEDGreenLongLastingExplanation", resourceCulture);
            }
        }
        
        internal static string LEDGreenShortLastingExplanation {
            get {
                return ResourceManager.GetString("LEDGreenShortLastingExplanation", resourceCulture);
            }
        }
        
        internal static string LEDRedBlinkingExplanation {
            get {
                return ResourceManager.GetString("LEDRedBlinkingExplanation", resourceCulture);
            }
        }
        
        internal static string LEDOrangeBlinkingTrigger {
            get {
                return ResourceManager.GetString("LEDOrangeBlinkingTrigger", resourceCulture);
            }
        }
        
        internal static string LEDOrangeBlinkingExplanation {
            get {
                return ResourceManager.GetString("LEDOrangeBlinkingExplanation", resourceCulture);
            }
        }
        
        internal static string LEDOrangeLastingTrigger {
            get {
                return ResourceManager.GetString("LEDOrangeLastingTrigger", resourceCulture);
            }
        }
        
        internal static string LEDOrangeLastingExplanation {
            get {
                return ResourceManager.GetString("LEDOrangeLastingExplanation", resourceCulture);
            }
        }
        
        internal static string LEDBlueBlinkingTrigger {
            get {
                return ResourceManager.GetString("LEDBlueBlinkingTrigger", resourceCulture);
            }
        }
        
        internal static string LEDBlueBlinkingExplanation {
            get {
                return ResourceManager.GetString("LEDBlueBlinkingExplanation", resourceCulture);
            }
        }
        
        internal static string LEDBlueLastingTrigger {
            get {
                return ResourceManager.GetString("LEDBlueLastingTrigger", resourceCulture);
            }
        }
        
        internal static string LEDBlueLastingExplanation {
            get {
                return ResourceManager.GetString("LEDBlueLastingExplanation", resourceCulture);
            }
        }
        
        internal static string LEDGreenShortLastingTrigger {
            get {
                return ResourceManager.GetString("LEDGreenShortLastingTrigger", resourceCulture);
            }
        }
        
        internal static string PushNotifications {
            get {
                return ResourceManager.GetString("PushNotifications", resourceCulture);
            }
        }
        
        internal static string BlePushDailyExerciseCoachButtonText {
            get {
                return ResourceManager.GetString("BlePushDailyExerciseCoachButtonText", resourceCulture);
            }
        }
        
        internal static string BlePushDailyGoalLeanbackCoachText {
            get {
                return ResourceManager.GetString("BlePushDailyGoalLeanbackCoachText", resourceCulture);
            }
        }
        
        internal static string BlePushDailyGoalLeanbackPushText {
            get {
                return ResourceManager.GetString("BlePushDailyGoalLeanbackPushText", resourceCulture);
            }
        }
        
        internal static string BlePushDailyGoalUprightCoachText {
            get {
                return ResourceManager.GetString("BlePushDailyGoalUprightCoachText", resourceCulture);
            }
        }
        
        internal static string BlePushDailyGoalUprightPushText {
            get {
                return ResourceManager.GetString("BlePushDailyGoalUprightPushText", resourceCulture);
            }
        }
        
        internal static string BlePushDailyGoalMovementsCoachText {
            get {
                return ResourceManager.GetString("BlePushDailyGoalMovementsCoachText", resourceCulture);
            }
        }
        
        internal static string BlePushDailyGoalMovementsPushText {
            get {
                return ResourceManager.GetString("BlePushDailyGoalMovementsPushText", resourceCulture);
            }
        }
        
        internal static string BlePushDailyGoalStepsCoachText {
            get {
                return ResourceManager.GetString("BlePushDailyGoalStepsCoachText", resourceCulture);
            }
        }
        
        internal static string BlePushDailyGoalStepsPushText {
            get {
                return ResourceManager.GetString("BlePushDailyGoalStepsPushText", resourceCulture);
            }
        }
        
        internal static string BlePushDailyExerciseCoachText {
            get {
                return ResourceManager.GetString("BlePushDailyExerciseCoachText", resourceCulture);
            }
        }
        
        internal static string BlePushDailyExercisePushText {
            get {
                return ResourceManager.GetString("BlePushDailyExercisePushText", resourceCulture);
            }
        }
        
        internal static string BlePushMotionCoachButtonText {
            get {
                return ResourceManager.GetString("BlePushMotionCoachButtonText", resourceCulture);
            }
        }
        
        internal static string BlePushPosturePushText {
            get {
                return ResourceManager.GetString("BlePushPosturePushText", resourceCulture);
            }
        }
        
        internal static string BlePushPostureCoachText {
            get {
                return ResourceManager.GetString("BlePushPostureCoachText", resourceCulture);
            }
        }
        
        internal static string BlePushPostureCoachButtonText {
            get {
                return ResourceManager.GetString("BlePushPostureCoachButtonText", resourceCulture);
            }
        }
        
        internal static string BlePushMotionPushText {
            get {
                return ResourceManager.GetString("BlePushMotionPushText", resourceCulture);
            }
        }
        
        internal static string BlePushBatteryCoachButtonText {
            get {
                return ResourceManager.GetString("BlePushBatteryCoachButtonText", resourceCulture);
            }
        }
        
        internal static string BlePushBatteryCoachText {
            get {
                return ResourceManager.GetString("BlePushBatteryCoachText", resourceCulture);
            }
        }
        
        internal static string BlePushBatteryPushText {
            get {
                return ResourceManager.GetString("BlePushBatteryPushText", resourceCulture);
            }
        }
        
        internal static string BlePushMotionCoachText {
            get {
                return ResourceManager.GetString("BlePushMotionCoachText", resourceCulture);
            }
        }
        
        internal static string Green {
            get {
                return ResourceManager.GetString("Green", resourceCulture);
            }
        }
        
        internal static string Blue {
            get {
                return ResourceManager.GetString("Blue", resourceCulture);
            }
        }
        
        internal static string Red {
            get {
                return ResourceManager.GetString("Red", resourceCulture);
            }
        }
        
        internal static string Orange {
            get {
                return ResourceManager.GetString("Orange", resourceCulture);
            }
        }
        
        internal static string Blinking {
            get {
                return ResourceManager.GetString("Blinking", resourceCulture);
            }
        }
        
        internal static string ShortLasting {
            get {
                return ResourceManager.GetString("ShortLasting", resourceCulture);
            }
        }
        
        internal static string LongLasting {
            get {
                return ResourceManager.GetString("LongLasting", resourceCulture);
            }
        }
        
        internal static string Lasting {
            get {
                return ResourceManager.GetString("Lasting", resourceCulture);
            }
        }
        
        internal static string Pattern {
            get {
                return ResourceManager.GetString("Pattern", resourceCulture);
            }
        }
        
        internal static string Colour {
            get {
                return ResourceManager.GetString("Colour", resourceCulture);
            }
        }
        
        internal static string LEDLightsTitle {
            get {
                return ResourceManager.GetString("LEDLightsTitle", resourceCulture);
            }
        }
        
        internal static string OnceFlashing {
            get {
                return ResourceManager.GetString("OnceFlashing", resourceCulture);
            }
        }
        
        internal static string BiofeedbackDetailsText2 {
            get {
                return ResourceManager.GetString("BiofeedbackDetailsText2", resourceCulture);
            }
        }
        
        internal static string BiofeedbackDetailsText3 {
            get {
                return ResourceManager.GetString("BiofeedbackDetailsText3", resourceCulture);
            }
        }
        
        internal static string HeaderTriggerText {
            get {
                return ResourceManager.GetString("HeaderTriggerText", resourceCulture);
            }
        }
        
        internal static string HeaderExplanationText {
            get {
                return ResourceManager.GetString("HeaderExplanationText", resourceCulture);
            }
        }
        
        internal static string PositionsDetailsHeader {
            get {
                return ResourceManager.GetString("PositionsDetailsHeader", resourceCulture);
            }
        }
        
        internal static string PostureDetailsHeader {
            get {
                return ResourceManager.GetString("PostureDetailsHeader", resourceCulture);
            }
        }
        
        internal static string UprightKPI {
            get {
                return ResourceManager.GetString("UprightKPI", resourceCulture);
            }
        }
        
        internal static string Positions {
            get {
                return ResourceManager.GetString("Positions", resourceCulture);
            }
        }
        
        internal static string LeanbackKPI {
            get {
                return ResourceManager.GetString("LeanbackKPI", resourceCulture);
            }
        }
        
        internal static string PositionsDetailsText1 {
            get {
                return ResourceManager.GetString("PositionsDetailsText1", resourceCulture);
            }
        }
        
        internal static string PositionsDetailsText2 {
            get {
                return ResourceManager.GetString("PositionsDetailsText2", resourceCulture);
            }
        }
        
        internal static string ImprintPageTitle {
            get {
                return ResourceManager.GetString("ImprintPageTitle", resourceCulture);
            }
        }
        
        internal static string ImprintText {
            get {
                return ResourceManager.GetString("ImprintText", resourceCulture);
            }
        }
    }
}
