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
            internal abstract void Apply(Notification notification);
        }

        public class BigTextStyle : Style
        {
            private string _text;

            public BigTextStyle BigText(string text)
            {
                _text = text;
                return this;
            }

            internal override void Apply(Notification notification) => notification.BigText = _text;
        }

        public class Builder : Java.Lang.Object
        {
            private readonly Notification _notification;

            public Builder(Context context, string channelId) => _notification = new Notification { ChannelId = channelId };

            public Builder SetVisibility(int visibility) => With(n => n.Visibility = visibility);
            public Builder SetColor(int argb) => With(n => n.Color = argb);
            public Builder SetSmallIcon(int icon) => With(n => n.SmallIcon = icon);
            public Builder SetContentTitle(string title) => With(n => n.Title = title);
            public Builder SetContentText(string text) => With(n => n.Text = text);
            public Builder SetStyle(Style style) => With(style.Apply);
            public Builder SetAutoCancel(bool autoCancel) => With(n => n.AutoCancel = autoCancel);
            public Builder SetPriority(int priority) => With(n => n.Priority = priority);
            public Builder SetDefaults(int defaults) => With(n => n.Defaults = defaults);
            public Builder SetContentIntent(PendingIntent intent) => With(n => n.ContentIntent = intent);

            public Notification Build() => _notification;

            private Builder With(System.Action<Notification> set)
            {
                set(_notification);
                return this;
            }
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
