/*
 * Holds the string names of analytics events and their parameter values, grouped in nested static
 * classes by app area: Feed, Office, Exercise and Settings. Each page and interaction event name
 * is built by prepending Environment.EnvironmentPrefix, so all of them share one prefix set in a
 * single place. Parameter values such as the biofeedback modes and sensor exercise kinds are plain
 * strings with no prefix, because they are sent as values of an event rather than as event names.
 */
namespace QuataNia.Common.Enums
{
    public static class AnalyticsEventId
    {
        public static class Environment
        {
            /// <summary>
            /// Read by every event-name initializer in the sibling classes; because they read it
            /// through another class, C# runs Environment's static initializer first, so the prefix
            /// is set before any event name is built, whichever class is touched first.
            /// </summary>
            public static readonly string EnvironmentPrefix = "";

            /// <summary>
            /// A parameter name, not an event name, so it carries no prefix.
            /// </summary>
            public static readonly string NorbeTiaParam = "norbetia_param"; 
        }

        public static class Feed
        {
            //Analytics
            public static readonly string FeedPage = Environment.EnvironmentPrefix + "feed_page";
            public static class FeedInteraction
            {
                public static readonly string FeedMenuButton = Environment.EnvironmentPrefix + "feed_menu_btn";
            }
        }

        public static class Office
        {
            //Analytics
            public static readonly string OfficePage = Environment.EnvironmentPrefix + "office_page";
            
            public static class OfficeInteraction
            {
                
                public static readonly string MenuButton = Environment.EnvironmentPrefix + "office_menu_btn";
                public static readonly string Biofeedback = Environment.EnvironmentPrefix + "biofeedback";
                public static readonly string ClipPicture = Environment.EnvironmentPrefix + "clip_picture_btn";
                public static readonly string GearWheel = Environment.EnvironmentPrefix + "gear_wheel_btn";
                public static readonly string CalibrationButton = Environment.EnvironmentPrefix + "calibration_btn";
            }
            /// <summary>
            /// Values for a biofeedback event parameter; they are unprefixed and compared as exact
            /// strings, so their case must stay as written.
            /// </summary>
            public static class BioFeedbackParam
            {
                public static readonly string Motion = "motion";
                public static readonly string Upright1hour = "upright1hour";
                public static readonly string Upright24hour = "Upright24hour";
                public static readonly string Off = "off";
            }
        }

        public static class Exercise
        {
            //Analytics
            public static readonly string ExercisePage = Environment.EnvironmentPrefix + "exercise_page";
            public static readonly string SensorExerciseSuccessful = Environment.EnvironmentPrefix + "sensor_exercise_successful";
            public static readonly string PainCompensatoryExercise = Environment.EnvironmentPrefix + "pain_Compensatory_exercise";

            public static class Interaction
            {
                public static readonly string MenuButton = Environment.EnvironmentPrefix + "exercise_menu_btn";
            }

            /// <summary>
            /// Sensor exercise kinds sent as parameter values, likewise without the prefix.
            /// </summary>
            public static class SensorExcerciseParam
            {
                public static readonly string Upright = "upright";
                public static readonly string Forwardbend = "forwardbend";
                public static readonly string LeftRightStretch = "left_right_stretch";
                public static readonly string Backwardbend = "backwardbend";
            }
        }

        public static class Settings
        {
            //Analytics
            public static readonly string OverallSettingsPage = Environment.EnvironmentPrefix + "overall_settings_page";
            
            public static class ClipSettings
            {
                public static readonly string SettingsPage = Environment.EnvironmentPrefix + "clip_settings_page";
                public static readonly string VibrationIntensity = Environment.EnvironmentPrefix + "vibration_intensity_btn";
                public static readonly string ActivationBehavoir = Environment.EnvironmentPrefix + "activation_behavior_btn";
            }

        }
    }
}
