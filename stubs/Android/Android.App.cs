// Stand-in for the phone (Mono.Android): Android.App, the screens, dialogs and notifications.
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public LaunchMode LaunchMode { get; set; }
        public string Icon { get; set; }
    }

    /// <summary>
    /// A screen. Device runs its lifecycle and keeps it on the back stack.
    /// </summary>
    public class Activity : Context
    {
        internal View Content;
        internal readonly Menu Menu = new Menu();

        public Intent Intent { get; set; }

        public MenuInflater MenuInflater => new MenuInflater(this);

        /// <summary>
        /// An override that skips base.OnCreate passes here; on Android the activity then fails to
        /// start.
        /// </summary>
        protected internal virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected internal virtual void OnResume()
        {
        }

        public virtual bool OnCreateOptionsMenu(IMenu menu) => false;

        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;

        public virtual void OnBackPressed() => Finish();

        public void SetContentView(int layoutResID) => Content = LayoutInflater.Inflate(Resources, Resources.Load("layout", "Layout", layoutResID));

        public T FindViewById<T>(int id) where T : View => Content?.Tree().FirstOrDefault(v => v.Id == id) as T;

        /// <summary>
        /// The screen leaves the stack at once with no pause or destroy callback; Android finishes
        /// it later through its lifecycle.
        /// </summary>
        public void Finish() => Device.Finish(this, false);

        /// <summary>
        /// Finishes this screen and every one below it in the task.
        /// </summary>
        public void FinishAffinity() => Device.Finish(this, true);
    }

    public class AlertDialog : Java.Lang.Object
    {
        private readonly List<(string Text, EventHandler<DialogClickEventArgs> Handler, int Which)> buttons = new List<(string, EventHandler<DialogClickEventArgs>, int)>();

        public string Title { get; private set; }
        public string Message { get; private set; }
        public bool Cancelable { get; private set; } = true;

        public void SetTitle(string title) => Title = title;

        public void SetMessage(string message) => Message = message;

        public void SetCancelable(bool flag) => Cancelable = flag;

        public void SetButton(string text, EventHandler<DialogClickEventArgs> handler) => buttons.Add((text, handler, -1));

        public void SetButton2(string text, EventHandler<DialogClickEventArgs> handler) => buttons.Add((text, handler, -2));

        /// <summary>
        /// A second Show replaces the first dialog here; Android can show both at once.
        /// </summary>
        public void Show()
        {
            Device.Dialog = this;
            Device.Log(ToString());
        }

        public void Dismiss()
        {
            if (Device.Dialog == this)
                Device.Dialog = null;
        }

        /// <summary>
        /// A person's tap on the button with this text: its handler runs, then the dialog closes.
        /// </summary>
        public void Press(string text)
        {
            var button = buttons.Find(b => b.Text == text);
            if (button.Text == null)
                throw new ArgumentException("the dialog has no button " + text);
            button.Handler(this, new DialogClickEventArgs(button.Which));
            Dismiss();
        }

        public override string ToString() => "dialog: " + Title + " | " + Message + " " + string.Join(" ", buttons.Select(b => "[" + b.Text + "]"));

        public class Builder
        {
            public Builder(Context context)
            {
            }

            public AlertDialog Create() => new AlertDialog();
        }
    }

    public class Notification : Java.Lang.Object
    {
        internal int Id;
        internal string ChannelId, Title, Text;
        internal bool AutoCancel;
        internal PendingIntent ContentIntent;
    }

    public enum NotificationImportance { None = 0, Min = 1, Low = 2, Default = 3, High = 4 }

    public class NotificationChannel : Java.Lang.Object
    {
        /// <summary>
        /// The importance is dropped here; Android's channel keeps it.
        /// </summary>
        public NotificationChannel(string id, string name, NotificationImportance importance)
        {
            Id = id;
            Name = name;
        }

        public string Id { get; }
        public string Name { get; }
        public string Description { get; set; }
    }

    public class NotificationManager : Java.Lang.Object
    {
        /// <summary>
        /// On Android a channel created again with an existing id still takes the new name and
        /// description.
        /// </summary>
        public void CreateNotificationChannel(NotificationChannel channel)
        {
            // A channel whose id exists already keeps its settings.
            if (Device.Channels.TryAdd(channel.Id, channel))
                Device.Log("notification channel created: " + channel.Name);
        }
    }

    [Flags]
    public enum PendingIntentFlags { UpdateCurrent = 134217728 }

    public class PendingIntent : Java.Lang.Object
    {
        private readonly Context context;
        private readonly Intent intent;

        internal PendingIntent(Context context, Intent intent)
        {
            this.context = context;
            this.intent = intent;
        }

        public void Send() => context.StartActivity(intent);
    }
}
