// Stand-in for the phone (Mono.Android): Android.Content, its resources, Android.OS and Android.Net.
using System.Xml.Linq;
using Android.App;
using Android.Content.Res;
using Android.OS;

namespace Android
{
    /// <summary>
    /// The framework's own resources.
    /// </summary>
    public static class Resource
    {
        public static class Layout
        {
            public const int SimpleSpinnerItem = 17367048;
            public const int SimpleSpinnerDropDownItem = 17367049;
        }
    }
}

namespace Android.Content
{
    public class Context : Java.Lang.Object
    {
        public const string NotificationService = "notification";
        private Resources resources;

        public Resources Resources => resources ??= new Resources(GetType());

        public string GetString(int resId) => Resources.GetString(resId);

        /// <summary>
        /// Any other name gives null here, where Android returns its other system services.
        /// </summary>
        public Java.Lang.Object GetSystemService(string name) => name == NotificationService ? new NotificationManager() : null;

        public void StartActivity(Intent intent) => Device.Start(intent);
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionView = "android.intent.action.VIEW";
        public const string ExtraIntent = "android.intent.extra.INTENT";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraTitle = "android.intent.extra.TITLE";

        public Intent(Context packageContext, System.Type type)
        {
            Component = type;
        }

        public Intent(string action, Android.Net.Uri uri = null)
        {
            Action = action;
            Data = uri;
        }

        public System.Type Component { get; }
        public string Action { get; }
        public Android.Net.Uri Data { get; }
        public Bundle Extras { get; } = new Bundle();

        /// <summary>
        /// The MIME type is dropped here; Android keeps it on the intent and clears any data set
        /// before.
        /// </summary>
        public Intent SetType(string type) => this;

        public Intent PutExtra(string name, string value)
        {
            Extras.Map[name] = value;
            return this;
        }

        public Intent PutExtras(Bundle extras)
        {
            foreach (var extra in extras.Map)
                Extras.Map[extra.Key] = extra.Value;
            return this;
        }

        public string GetStringExtra(string name) => Extras.Get(name) as string;

        public static Intent CreateChooser(Intent target, string title)
        {
            var chooser = new Intent(ActionChooser).PutExtra(ExtraTitle, title);
            chooser.Extras.Map[ExtraIntent] = target;
            return chooser;
        }
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which)
        {
            Which = which;
        }

        public int Which { get; }
    }
}

namespace Android.Content.PM
{
    public enum LaunchMode { Multiple, SingleTop, SingleTask, SingleInstance }
}

namespace Android.Content.Res
{
    /// <summary>
    /// The app's resources: their names and ids come from the app's Resource class
    /// (Resource.designer.cs), their texts and files from the Resources folder beside its assembly.
    /// </summary>
    public class Resources : Java.Lang.Object
    {
        private readonly System.Type resource;
        private readonly string folder;

        public Resources(System.Type context)
        {
            resource = context.Assembly.GetType(context.Namespace + ".Resource");
            folder = Path.Combine(Path.GetDirectoryName(context.Assembly.Location), "Resources");
        }

        public string NameOf(string kind, int id) =>
            resource.GetNestedType(kind)?.GetFields().FirstOrDefault(f => (int)f.GetValue(null) == id)?.Name;

        public int IdOf(string kind, string name) =>
            (int)(resource.GetNestedType(kind)?.GetField(name)?.GetValue(null) ?? throw new ArgumentException("no " + kind + " resource named " + name));

        public string PathOf(string folderName, string kind, int id, string extension) =>
            Path.Combine(folder, folderName, NameOf(kind, id) + extension);

        public XElement Load(string folderName, string kind, int id) => XDocument.Load(PathOf(folderName, kind, id, ".xml")).Root;

        /// <summary>
        /// An unknown id ends in KeyNotFoundException here, not Android's
        /// Resources.NotFoundException.
        /// </summary>
        public string GetString(int id) => Value("string", NameOf("String", id)).Value;

        public string[] GetStringArray(int id) => Value("string-array", NameOf("Array", id)).Elements("item").Select(i => i.Value).ToArray();

        /// <summary>
        /// A "@string/name" reference becomes its text; any other text stays as it is.
        /// </summary>
        public string Resolve(string text) => text != null && text.StartsWith("@string/") ? Value("string", text.Substring(8)).Value : text;

        private XElement Value(string element, string name) =>
            XDocument.Load(Path.Combine(folder, "values", "Strings.xml")).Root.Elements(element).FirstOrDefault(e => (string)e.Attribute("name") == name)
            ?? throw new KeyNotFoundException("no " + element + " resource named " + name);
    }
}

namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
        internal readonly Dictionary<string, object> Map = new Dictionary<string, object>();

        public void PutInt(string key, int value) => Map[key] = value;

        public object Get(string key) => Map.GetValueOrDefault(key);
    }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>
            /// The stand-in phone's API level.
            /// </summary>
            public static BuildVersionCodes SdkInt { get; } = BuildVersionCodes.Q;
        }
    }

    public enum BuildVersionCodes
    {
        O = 26,
        Q = 29
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        private readonly string text;

        private Uri(string text)
        {
            this.text = text;
        }

        /// <summary>
        /// The text is kept unparsed, and a null string is taken here, while Android throws on
        /// null.
        /// </summary>
        public static Uri Parse(string uriString) => new Uri(uriString);

        public override string ToString() => text;
    }
}
