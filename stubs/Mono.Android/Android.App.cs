// Stand-in for Android.App of Mono.Android: activities (the phone creates them and calls PerformCreate),
// the application context, and a NotificationManager that keeps the channels and the posted notifications
// for the phone's screen to show.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;

namespace Android.App
{
    public class Activity : Context
    {
        public Intent Intent { get; set; } = new Intent();
        public ScreenOrientation RequestedOrientation { get; set; } = ScreenOrientation.Unspecified;
        public Window Window { get; } = new Window();

        // What the system calls to create the activity.
        public void PerformCreate(Bundle savedInstanceState) => OnCreate(savedInstanceState);

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        // What the system calls once the activity becomes visible.
        public void PerformStart() => OnStart();

        protected virtual void OnStart()
        {
        }

        public View FindViewById(int id) => Window.DecorView.FindViewById(id);

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
        }

        public virtual void OnBackPressed() => Finish();

        public void Finish()
        {
        }
    }

    public class Application : Context
    {
        private static Context _context;

        public static Context Context => _context ??= new Application();
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string RoundIcon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public bool Exported { get; set; }
        public LaunchMode LaunchMode { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
        }

        public string[] Categories { get; set; }
        public string DataScheme { get; set; }
        public string DataHost { get; set; }
        public string DataPathPattern { get; set; }
    }

    public enum NotificationDefaults
    {
        All = -1,
    }

    public enum NotificationImportance
    {
        High = 4,
    }

    [Flags]
    public enum PendingIntentFlags
    {
        UpdateCurrent = 134217728,
    }

    // What the phone's screen shows of a notification: its title and text.
    public class Notification : Java.Lang.Object
    {
        public int Id { get; internal set; }
        public string ChannelId { get; set; }
        public string Title { get; set; }
        public string Text { get; set; }

        public override string ToString() => $"[{ChannelId}] {Title}: {Text}";
    }

    public class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance) => Id = id;

        public string Id { get; }
        public string Description { get; set; }
    }

    public class NotificationManager : Java.Lang.Object
    {
        private readonly HashSet<string> _channels = new HashSet<string>();
        private readonly List<Notification> _posted = new List<Notification>();

        // The notifications on screen, oldest first.
        public IReadOnlyList<Notification> Posted { get { lock (_posted) return _posted.ToArray(); } }

        public void CreateNotificationChannel(NotificationChannel channel)
        {
            lock (_channels)
                _channels.Add(channel.Id);
        }

        // Posting with the id of a notification already on screen replaces it; one for a channel never created is not shown.
        public void Notify(int id, Notification notification)
        {
            notification.Id = id;
            lock (_channels)
                if (Build.VERSION.SdkInt >= BuildVersionCodes.O && !_channels.Contains(notification.ChannelId))
                    return;
            lock (_posted)
            {
                _posted.RemoveAll(n => n.Id == id);
                _posted.Add(notification);
            }
        }
    }

    public class PendingIntent : Java.Lang.Object
    {
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent();
    }
}
