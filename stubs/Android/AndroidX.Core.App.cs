// Stand-in for the phone's AndroidX.Core.App (Xamarin.AndroidX.Core): the notification calls.
using Android;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;

namespace AndroidX.Core.App
{
    public class TaskStackBuilder : Java.Lang.Object
    {
        private readonly Context context;
        private Intent next;

        private TaskStackBuilder(Context context)
        {
            this.context = context;
        }

        public static TaskStackBuilder Create(Context context) => new TaskStackBuilder(context);

        public TaskStackBuilder AddNextIntent(Intent nextIntent)
        {
            // Only the last intent is kept; Android stacks every added intent and its pending
            // intent starts them all.
            next = nextIntent;
            return this;
        }

        public PendingIntent GetPendingIntent(int requestCode, int flags) => new PendingIntent(context, next);
    }

    public static class NotificationCompat
    {
        public class Builder
        {
            private readonly Notification notification = new Notification();

            public Builder(Context context, string channelId)
            {
                notification.ChannelId = channelId;
            }

            public Builder SetAutoCancel(bool autoCancel)
            {
                notification.AutoCancel = autoCancel;
                return this;
            }

            public Builder SetContentIntent(PendingIntent intent)
            {
                notification.ContentIntent = intent;
                return this;
            }

            public Builder SetContentTitle(string title)
            {
                notification.Title = title;
                return this;
            }

            public Builder SetContentText(string text)
            {
                notification.Text = text;
                return this;
            }

            /// <summary>
            /// The icon is dropped, so a notification without one still posts here; Android refuses
            /// to post it.
            /// </summary>
            public Builder SetSmallIcon(int icon) => this;

            public Builder SetLargeIcon(Bitmap icon) => this;

            public Notification Build() => notification;
        }
    }

    public class NotificationManagerCompat
    {
        public static NotificationManagerCompat From(Context context) => new NotificationManagerCompat();

        /// <summary>
        /// A post with the id of a shown notification replaces it. From API 26 on, a notification
        /// whose channel does not exist is not shown.
        /// </summary>
        public void Notify(int id, Notification notification)
        {
            if (Build.VERSION.SdkInt >= BuildVersionCodes.O && !Device.Channels.ContainsKey(notification.ChannelId))
            {
                Device.Log("notification not shown: no channel " + notification.ChannelId);
                return;
            }
            Device.Notifications.RemoveAll(n => n.Id == id);
            notification.Id = id;
            Device.Notifications.Add(notification);
            Device.Log("notification posted: " + notification.Title + " | " + notification.Text);
        }
    }
}
