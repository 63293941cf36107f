// Stand-in for the phone (Mono.Android): Android.Views, Android.Widget, Android.Text and
// Android.Graphics, with the layout and menu inflaters that read the app's XML.
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Gms.Ads;
using Android.Text;
using Android.Views;
using Android.Widget;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    public class View : Java.Lang.Object
    {
        internal View Parent;
        internal readonly List<View> Children = new List<View>();

        public event EventHandler Click;

        public int Id { get; set; }
        public ViewStates Visibility { get; set; }
        public bool Enabled { get; set; } = true;

        /// <summary>
        /// Visible, with every view it stands in.
        /// </summary>
        public bool IsShown => Visibility == ViewStates.Visible && (Parent == null || Parent.IsShown);

        public virtual bool PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
            return Click != null;
        }

        /// <summary>
        /// No focus moves here and focusability is not checked; Android also requires the view to
        /// be focusable.
        /// </summary>
        public bool RequestFocus() => IsShown && Enabled;

        internal IEnumerable<View> Tree() => Children.SelectMany(c => c.Tree()).Prepend(this);
    }

    public interface IMenu
    {
    }

    public interface IMenuItem
    {
        int ItemId { get; }
    }

    internal sealed class Menu : IMenu
    {
        internal readonly List<MenuItem> Items = new List<MenuItem>();
    }

    internal sealed record MenuItem(int ItemId, string Title) : IMenuItem;

    public class MenuInflater
    {
        private readonly Context context;

        public MenuInflater(Context context)
        {
            this.context = context;
        }

        public void Inflate(int menuRes, IMenu menu)
        {
            var res = context.Resources;
            // An item without an android:id throws here, while Android accepts an item without an
            // id.
            foreach (var item in res.Load("menu", "Menu", menuRes).Elements("item"))
                ((Menu)menu).Items.Add(new MenuItem(res.IdOf("Id", LayoutInflater.IdName(item)), res.Resolve((string)item.Attribute(LayoutInflater.AndroidNs + "title"))));
        }
    }

    internal static class LayoutInflater
    {
        internal static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";
        private static readonly XNamespace AdsNs = "http://schemas.android.com/apk/res-auto";

        internal static string IdName(XElement element) => ((string)element.Attribute(AndroidNs + "id"))?.Split('/').Last();

        /// <summary>
        /// Builds the view of a layout element, and its children, by the element's class name.
        /// </summary>
        internal static View Inflate(Resources res, XElement element)
        {
            string name = element.Name.LocalName.Split('.').Last();
            // Only view classes of this stub's own assembly can be built; an element naming a
            // custom view finds no type and First throws, while Android inflates it by its class
            // name.
            var view = (View)Activator.CreateInstance(typeof(View).Assembly.GetTypes().First(t => t.Name == name && typeof(View).IsAssignableFrom(t)));
            string text(string attribute) => (string)element.Attribute(AndroidNs + attribute);
            if (IdName(element) != null)
                view.Id = res.IdOf("Id", IdName(element));
            view.Visibility = Enum.Parse<ViewStates>(text("visibility") ?? "visible", true);
            view.Enabled = text("enabled") != "false";
            if (view is TextView textView && text("text") != null)
                textView.Text = res.Resolve(text("text"));
            if (view is CompoundButton button)
                button.Checked = text("checked") == "true";
            if (view is AdView ad)
                ad.AdUnitId = res.Resolve((string)element.Attribute(AdsNs + "adUnitId"));
            foreach (var child in element.Elements())
            {
                var childView = Inflate(res, child);
                childView.Parent = view;
                view.Children.Add(childView);
            }
            return view;
        }
    }
}

namespace Android.Widget
{
    public enum ToastLength { Short, Long }

    public class Toast : Java.Lang.Object
    {
        private readonly string text;

        private Toast(string text)
        {
            this.text = text;
        }

        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);

        public void Show() => Device.Log("toast: " + text);
    }

    public class TextView : View
    {
        private string text = "";

        public event EventHandler<TextChangedEventArgs> TextChanged;

        /// <summary>
        /// As with Android's text watchers, every set is reported, the same text too.
        /// </summary>
        public string Text
        {
            get => text;
            set
            {
                text = value ?? "";
                TextChanged?.Invoke(this, new TextChangedEventArgs());
            }
        }
    }

    public class EditText : TextView
    {
    }

    public class Button : TextView
    {
    }

    public class ImageButton : View
    {
    }

    public class CompoundButton : Button
    {
        private bool isChecked;

        public event EventHandler CheckedChange;

        /// <summary>
        /// Checking a radio button unchecks the others of its RadioGroup. Each change is reported.
        /// </summary>
        public bool Checked
        {
            get => isChecked;
            set
            {
                if (isChecked == value)
                    return;
                isChecked = value;
                if (value && this is RadioButton && Parent is RadioGroup)
                    foreach (var other in Parent.Children.OfType<RadioButton>().Where(r => r != this))
                        other.Checked = false;
                CheckedChange?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// A tap changes the check first, then raises Click.
        /// </summary>
        public override bool PerformClick()
        {
            Toggle();
            return base.PerformClick();
        }

        public virtual void Toggle() => Checked = !Checked;
    }

    public class CheckBox : CompoundButton
    {
    }

    public class RadioButton : CompoundButton
    {
        /// <summary>
        /// A tap only checks; another button of the group unchecks it.
        /// </summary>
        public override void Toggle() => Checked = true;
    }

    public class LinearLayout : View
    {
    }

    public class RadioGroup : LinearLayout
    {
    }

    public class ArrayAdapter : Java.Lang.Object
    {
        internal readonly string[] Items;

        private ArrayAdapter(string[] items)
        {
            Items = items;
        }

        /// <summary>
        /// Only the array's texts are kept; the row layout id and the context go unused here.
        /// </summary>
        public static ArrayAdapter CreateFromResource(Context context, int textArrayResId, int textViewResId) =>
            new ArrayAdapter(context.Resources.GetStringArray(textArrayResId));

        /// <summary>
        /// The id is ignored here; Android inflates the drop-down rows from it.
        /// </summary>
        public void SetDropDownViewResource(int resource)
        {
        }
    }

    public class Spinner : View
    {
        /// <summary>
        /// Setting Adapter leaves position at -1, so SelectedItem stays null and the first layout
        /// pass reports nothing until SetSelection; Android selects item 0 once a non-empty adapter
        /// is set.
        /// </summary>
        private int position = -1, reported = -1;
        private bool laidOut;

        public event EventHandler ItemSelected;

        public ArrayAdapter Adapter { get; set; }

        public object SelectedItem => position < 0 ? null : Adapter.Items[position];

        public void SetSelection(int position)
        {
            this.position = position;
            if (laidOut)
                Report();
        }

        /// <summary>
        /// The layout pass: a spinner reports its selection then, the first one included.
        /// </summary>
        internal void Layout()
        {
            laidOut = true;
            Report();
        }

        private void Report()
        {
            if (position == reported)
                return;
            reported = position;
            ItemSelected?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace Android.Text
{
    public class TextChangedEventArgs : EventArgs
    {
    }
}

namespace Android.Graphics
{
    public class Bitmap : Java.Lang.Object
    {
    }

    /// <summary>
    /// Only the drawable file's presence is checked, so a file that is no image still gives a
    /// Bitmap here.
    /// </summary>
    public static class BitmapFactory
    {
        /// <summary>
        /// Null when the drawable's file is missing, as Android answers for what it cannot decode.
        /// </summary>
        public static Bitmap DecodeResource(Resources res, int id) =>
            File.Exists(res.PathOf("drawable", "Drawable", id, ".png")) ? new Bitmap() : null;
    }
}
