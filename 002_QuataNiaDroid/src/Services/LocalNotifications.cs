/*
 * Posts coach messages as local notifications on a single high-importance channel. CoachMessage
 * first creates the channel on Android 8.0 and later, where every notification needs one, then
 * posts a notification that reopens the app when tapped. The context and both notification
 * managers are resolved from the current activity on every access, so an activity must be
 * available.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using AndroidX.Core.App;
using Plugin.CurrentActivity;
using QuataNia.Services.Interfaces;

[assembly: Xamarin.Forms.Dependency(typeof(QuataNia.Droid.Services.LocalNotifications))]
namespace QuataNia.Droid.Services
{
    public class LocalNotifications : ILocalNotifications
    {
        /// <summary>
        /// One channel id is used both to create the channel and for every notification built here.
        /// </summary>
        const string ClipChannelId = "dorbenoClip";

        private Context CurrentContext => CrossCurrentActivity.Current.Activity;

        private NotificationManager NotificationManager => (NotificationManager)CrossCurrentActivity.Current.Activity.GetSystemService(Context.NotificationService);
        private NotificationManagerCompat NotificationManagerCompat => NotificationManagerCompat.From(CrossCurrentActivity.Current.Activity);

        private bool IsAndroidOOrHigher => global::Android.OS.Build.VERSION.SdkInt >= global::Android.OS.BuildVersionCodes.O;
        
        public void CoachMessage(string messageIdAsString, int messageIdAsInt, string title,string subtitle, string text)
        {
            // Runs on every message. Creating a channel that already exists does not change its
            // importance, so repeat calls only refresh its name and description.
            CreateNotificationChannelIfNeed(CreateClipNotificationCenter);

            // The notification id is messageIdAsInt, so a second message with the same number
            // replaces the earlier notification. The subtitle becomes the visible title, and text
            // becomes the body.
            CreateNotificationCoach(messageIdAsInt, title, subtitle, text, Resource.Drawable.small_notification, ClipChannelId);
        }
        
        private void CreateNotificationChannelIfNeed(Action channelCreationCallback)
        {
            if (IsAndroidOOrHigher)
            {
                channelCreationCallback.Invoke();
            }
        }
        
        private void CreateClipNotificationCenter()
        {
            var name = CurrentContext.GetString(Resource.String.clip_notifications);
            var description = CurrentContext.GetString(Resource.String.clip_notifications_description);

            var channel = new NotificationChannel(ClipChannelId, name, NotificationImportance.High)
            {
                Description = description
            };

            NotificationManager.CreateNotificationChannel(channel);
        }

        private void CreateNotificationCoach(int withNotificationId,
            string title, string smallText, 
            string text, int smallIconResource,
            string forChannelId)
        {
            var intent = CurrentContext.PackageManager.GetLaunchIntentForPackage(CurrentContext.PackageName);
            intent.AddFlags(ActivityFlags.ClearTop);
            // Request code 0 with UpdateCurrent makes every notification share one pending intent,
            // which is updated to the latest launch intent.
            var pendingIntent = PendingIntent.GetActivity(CurrentContext, 0, intent, PendingIntentFlags.UpdateCurrent);

            var contentText = text;
            var contentTitle = smallText;
            // The High priority applies on devices before Android 8.0, where channel importance
            // does not exist. AutoCancel removes the notification once it is tapped.
            var builder = new NotificationCompat.Builder(CurrentContext, forChannelId)
                .SetVisibility(NotificationCompat.VisibilityPublic)
                .SetColor(0x049CAF)
                .SetSmallIcon(smallIconResource)
                .SetContentTitle(contentTitle)
                .SetContentText(contentText)
                .SetStyle(new NotificationCompat.BigTextStyle().BigText(contentText))
                .SetAutoCancel(true)
                .SetPriority((int)NotificationImportance.High)
                .SetDefaults((int)NotificationDefaults.All)
                .SetContentIntent(pendingIntent);

            NotificationManagerCompat.Notify(withNotificationId, builder.Build());
        }
    }
}
