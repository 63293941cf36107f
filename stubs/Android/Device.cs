// Stand-in for the phone itself: the back stack of screens, the dialog showing, notification
// channels and notifications, what went to other apps, and a person's touches. Events lists what
// happened, for the screen and the tests to read.
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Android
{
    public static class Device
    {
        public static readonly List<Activity> Stack = new List<Activity>();
        public static readonly List<string> Events = new List<string>();
        public static readonly List<Intent> Sent = new List<Intent>();
        public static readonly Dictionary<string, NotificationChannel> Channels = new Dictionary<string, NotificationChannel>();
        public static readonly List<Notification> Notifications = new List<Notification>();

        public static AlertDialog Dialog { get; internal set; }

        public static Activity Top => Stack.LastOrDefault();

        public static void Log(string happened) => Events.Add(happened);

        /// <summary>
        /// A phone just switched on.
        /// </summary>
        public static void Reset()
        {
            Stack.Clear();
            Events.Clear();
            Sent.Clear();
            Channels.Clear();
            Notifications.Clear();
            Dialog = null;
        }

        /// <summary>
        /// An intent for one of the app's screens creates it on top of the back stack and runs
        /// OnCreate, OnCreateOptionsMenu, OnResume and the first layout pass. Any other goes to
        /// another app: a link to the browser, a chooser to the share sheet.
        /// </summary>
        public static void Start(Intent intent)
        {
            if (intent.Component == null)
            {
                Sent.Add(intent);
                var shared = intent.Extras.Get(Intent.ExtraIntent) as Intent;
                Log(shared == null ? "browser opened: " + intent.Data
                    : "share sheet: " + intent.GetStringExtra(Intent.ExtraTitle) + " | subject: " + shared.GetStringExtra(Intent.ExtraSubject)
                      + " | title: " + shared.GetStringExtra(Intent.ExtraTitle) + " | text:" + Environment.NewLine + shared.GetStringExtra(Intent.ExtraText));
                return;
            }
            var activity = (Activity)Activator.CreateInstance(intent.Component);
            activity.Intent = intent;
            Stack.Add(activity);
            Log("screen started: " + intent.Component.Name);
            activity.OnCreate(null);
            activity.OnCreateOptionsMenu(activity.Menu);
            Resume(activity);
        }

        private static void Resume(Activity activity)
        {
            activity.OnResume();
            foreach (var spinner in activity.Content.Tree().OfType<Spinner>().ToList())
                spinner.Layout();
        }

        internal static void Finish(Activity activity, bool withThoseBelow)
        {
            int index = Stack.IndexOf(activity);
            if (index < 0)
                return;
            bool onTop = activity == Top;
            foreach (var finished in withThoseBelow ? Stack.GetRange(0, index + 1) : new List<Activity> { activity })
            {
                Stack.Remove(finished);
                Log("screen finished: " + finished.GetType().Name);
            }
            if (Top == null)
                Log("app closed");
            else if (onTop)
                Resume(Top);
        }

        private static Activity Front()
        {
            if (Dialog != null)
                throw new InvalidOperationException("the dialog " + Dialog.Title + " is showing");
            return Top ?? throw new InvalidOperationException("the app is closed");
        }

        public static View Find(string id)
        {
            var top = Front();
            return top.FindViewById<View>(top.Resources.IdOf("Id", id)) ?? throw new ArgumentException("no view " + id + " on " + top.GetType().Name);
        }

        private static View Touch(string id)
        {
            var view = Find(id);
            if (!view.IsShown || !view.Enabled)
                throw new InvalidOperationException(id + " is hidden or disabled");
            return view;
        }

        public static void Tap(string id) => Touch(id).PerformClick();

        public static void Type(string id, string text) =>
            (Touch(id) as EditText ?? throw new ArgumentException(id + " takes no typing")).Text = text;

        public static void Select(string id, string item)
        {
            var spinner = Touch(id) as Spinner ?? throw new ArgumentException(id + " is no spinner");
            int position = Array.IndexOf(spinner.Adapter.Items, item);
            if (position < 0)
                throw new ArgumentException(id + " has no item " + item);
            spinner.SetSelection(position);
        }

        /// <summary>
        /// An item of the options menu of the screen on top.
        /// </summary>
        public static void Menu(string id)
        {
            var top = Front();
            int itemId = top.Resources.IdOf("Id", id);
            top.OnOptionsItemSelected(top.Menu.Items.Find(i => i.ItemId == itemId) ?? throw new ArgumentException("no menu item " + id + " on " + top.GetType().Name));
        }

        public static void Press(string button) => (Dialog ?? throw new InvalidOperationException("no dialog is showing")).Press(button);

        /// <summary>
        /// Back closes a cancelable dialog, does nothing while another shows, else goes to the screen.
        /// </summary>
        public static void Back()
        {
            if (Dialog != null)
            {
                if (Dialog.Cancelable)
                    Dialog.Dismiss();
                return;
            }
            Front().OnBackPressed();
        }

        /// <summary>
        /// Taps the newest notification: its intent is sent, and an auto-cancel one is gone.
        /// </summary>
        public static void TapNotification()
        {
            var notification = Notifications.LastOrDefault() ?? throw new InvalidOperationException("no notification");
            if (notification.AutoCancel)
                Notifications.Remove(notification);
            Log("notification tapped: " + notification.Title);
            notification.ContentIntent?.Send();
        }

        /// <summary>
        /// What the phone shows: each visible view of the screen on top by id, with its text,
        /// check and state, the screen's menu and the dialog showing.
        /// </summary>
        public static List<string> Screen()
        {
            var lines = new List<string>();
            var top = Top;
            if (top == null)
                return new List<string> { "the app is closed" };
            lines.Add("screen: " + top.GetType().Name);
            foreach (var view in top.Content.Tree().Where(v => v.IsShown && v.Id != 0))
            {
                string line = "  " + top.Resources.NameOf("Id", view.Id);
                if (view is TextView textView)
                    line += " \"" + textView.Text + "\"";
                if (view is CompoundButton button)
                    line += button.Checked ? " [x]" : " [ ]";
                if (view is Spinner spinner)
                    line += " \"" + spinner.SelectedItem + "\"";
                lines.Add(view.Enabled ? line : line + " (disabled)");
            }
            lines.Add("  menu: " + string.Join(", ", top.Menu.Items.Select(i => top.Resources.NameOf("Id", i.ItemId) + " \"" + i.Title + "\"")));
            if (Dialog != null)
                lines.Add("  " + Dialog);
            return lines;
        }
    }
}
