// Stand-in for the Xamarin.AndroidX.Core package (AndroidX.Core.App, AndroidX.Core.Content): the notification
// builder fills an Android notification, NotificationManagerCompat posts it to the app's NotificationManager.
using Android.App;
using Android.Content;

namespace AndroidX.Core.App
{
    public class NotificationCompat : Java.Lang.Object
    {
        public const int VisibilityPublic = 1;

        public abstract class Style : Java.Lang.Object
        {
        }

        // The app's big text is its content text, which the notification shows already.
        public class BigTextStyle : Style
        {
            public BigTextStyle BigText(string text) => this;
        }

        public class Builder : Java.Lang.Object
        {
            private readonly Notification _notification;

            public Builder(Context context, string channelId) => _notification = new Notification { ChannelId = channelId };

            // Only the title and text are shown on the phone's screen; the other settings change nothing there.
            public Builder SetVisibility(int visibility) => this;
            public Builder SetColor(int argb) => this;
            public Builder SetSmallIcon(int icon) => this;
            public Builder SetContentTitle(string title)
            {
                _notification.Title = title;
                return this;
            }
            public Builder SetContentText(string text)
            {
                _notification.Text = text;
                return this;
            }
            public Builder SetStyle(Style style) => this;
            public Builder SetAutoCancel(bool autoCancel) => this;
            public Builder SetPriority(int priority) => this;
            public Builder SetDefaults(int defaults) => this;
            public Builder SetContentIntent(PendingIntent intent) => this;

            public Notification Build() => _notification;
        }
    }

    public class NotificationManagerCompat : Java.Lang.Object
    {
        private readonly NotificationManager _manager;

        private NotificationManagerCompat(NotificationManager manager) => _manager = manager;

        public static NotificationManagerCompat From(Context context) =>
            new NotificationManagerCompat((NotificationManager)context.GetSystemService(Context.NotificationService));

        public void Notify(int id, Notification notification) => _manager.Notify(id, notification);
    }
}

namespace AndroidX.Core.Content
{
    public static class ContextCompat
    {
        public static int GetColor(Context context, int id) => context.Resources.GetColor(id);
    }
}
