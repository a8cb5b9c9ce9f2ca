// Plain stand-in for the Android host (Xamarin.Android's Android.* and Java.* types): no device,
// window or layout engine runs here. It holds only what the app's code calls; activities are
// created and stepped by the host (ActivityHost), toasts and snackbars record what they show.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues() { }
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges { Orientation = 128, ScreenSize = 1024 }

    public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1 }
}

namespace Android.OS
{
    public class Bundle { }

    public enum BuildVersionCodes { Lollipop = 21, M = 23 }

    public static class Build
    {
        public static class VERSION
        {
            public static BuildVersionCodes SdkInt { get; set; } = BuildVersionCodes.M;
        }
    }
}

namespace Android.Util
{
    public enum ComplexUnitType { Px = 0, Dip = 1, Sp = 2 }

    public class DisplayMetrics
    {
        public int WidthPixels { get; set; } = 1080;
        public int HeightPixels { get; set; } = 1920;
        public float Density { get; set; } = 3f;
    }
}

namespace Android.Graphics
{
    public struct Color
    {
        public Color(int r, int g, int b) : this(r, g, b, 255) { }

        public Color(int r, int g, int b, int a) { R = (byte)r; G = (byte)g; B = (byte)b; A = (byte)a; }

        public byte R { get; }
        public byte G { get; }
        public byte B { get; }
        public byte A { get; }

        public static Color White => new Color(255, 255, 255);
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable
    {
        public Drawable(int resourceId) { ResourceId = resourceId; }

        public int ResourceId { get; }
    }
}

namespace Android.Content.Res
{
    using Android.Graphics.Drawables;
    using Android.Util;

    public class AssetManager
    {
        /// <summary>The app ships no assets here.</summary>
        public Stream Open(string fileName) => throw new FileNotFoundException(fileName);
    }

    public class Resources
    {
        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();

        public AssetManager Assets { get; } = new AssetManager();

        public Drawable GetDrawable(int id) => new Drawable(id);
    }
}

namespace Android.Content
{
    using Android.Content.Res;

    [Flags]
    public enum ActivityFlags { NewTask = 0x10000000, ClearTask = 0x8000 }

    public class Context
    {
        public virtual Resources Resources { get; } = new Resources();

        public virtual Context ApplicationContext => App.Application.Context;
    }

    public class Intent
    {
        public Intent(Context packageContext, Type type)
        {
            Type = type;
        }

        /// <summary>The activity class the intent starts.</summary>
        public Type Type { get; }

        public ActivityFlags Flags { get; private set; }

        /// <summary>Host-side payload: what the framework that built the intent hands to the new activity.</summary>
        public object Payload { get; set; }

        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }
    }
}

namespace Android.Views
{
    using Android.Util;

    public class View
    {
        public int Id { get; set; }

        public object LayoutParameters { get; set; }

        public View Parent { get; internal set; }

        public View RootView => Parent == null ? this : Parent.RootView;

        public virtual View FindViewById(int id) => Id == id ? this : null;

        public T FindViewById<T>(int id) where T : View => FindViewById(id) as T;

        public void SetBackgroundColor(Android.Graphics.Color color) { }

        public void SetPadding(int left, int top, int right, int bottom) { }
    }

    public class ViewGroup : View
    {
        private readonly List<View> _children = new List<View>();

        public int ChildCount => _children.Count;

        public View GetChildAt(int index) => index < _children.Count ? _children[index] : null;

        public void AddView(View child)
        {
            child.Parent = this;
            _children.Add(child);
        }

        public override View FindViewById(int id) => base.FindViewById(id) ?? _children.Select(c => c.FindViewById(id)).FirstOrDefault(v => v != null);
    }

    public class Window
    {
        public Window()
        {
            DecorView.AddView(new Widget.FrameLayout { Id = Android.Resource.Id.Content });
        }

        public ViewGroup DecorView { get; } = new ViewGroup();
    }

    public class Display
    {
        public void GetMetrics(DisplayMetrics outMetrics) { }
    }

    public interface IWindowManager
    {
        Display DefaultDisplay { get; }
    }
}

namespace Android
{
    public static class Resource
    {
        public static class Id
        {
            public const int Content = 16908290;
        }
    }
}

namespace Android.Text
{
    public interface ISpanned
    {
        string Text { get; }
    }

    public static class Html
    {
        private class Spanned : ISpanned
        {
            public string Text { get; set; }
        }

        /// <summary>Plain stand-in: keeps the markup as it is.</summary>
        public static ISpanned FromHtml(string source) => new Spanned { Text = source };
    }
}

namespace Android.Widget
{
    using Android.Content;
    using Android.Views;

    public class FrameLayout : ViewGroup { }

    public class LinearLayout : ViewGroup
    {
        public class LayoutParams
        {
            public const int MatchParent = -1;

            public LayoutParams(int width, int height) { Width = width; Height = height; }

            public int Width { get; }
            public int Height { get; }
        }
    }

    public class ImageView : View
    {
        public int ImageResource { get; private set; }

        public void SetImageResource(int resId) => ImageResource = resId;
    }

    public class TextView : View
    {
        public string Text { get; set; }

        public Text.ISpanned TextFormatted
        {
            get { return null; }
            set { Text = value?.Text; }
        }

        public void SetTextColor(Android.Graphics.Color color) { }

        public void SetTextSize(Util.ComplexUnitType unit, float size) { }
    }

    public enum ToastLength { Short, Long }

    /// <summary>Records each toast shown.</summary>
    public class Toast
    {
        public static readonly List<string> Shown = new List<string>();

        private string _text;

        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast { _text = text };

        public void Show()
        {
            lock (Shown) Shown.Add(_text);
        }
    }

    public class TabWidget : ViewGroup { }

    public class TabHost : FrameLayout
    {
        public class TabSpec
        {
            public TabSpec(string tag) { Tag = tag; }

            public string Tag { get; }
            public string Indicator { get; private set; }
            public Intent Content { get; private set; }

            public TabSpec SetIndicator(string label)
            {
                Indicator = label;
                return this;
            }

            public TabSpec SetContent(Intent intent)
            {
                Content = intent;
                return this;
            }
        }

        public TabWidget TabWidget { get; } = new TabWidget();

        public List<TabSpec> Tabs { get; } = new List<TabSpec>();

        public TabSpec NewTabSpec(string tag) => new TabSpec(tag);

        public void AddTab(TabSpec tabSpec) => Tabs.Add(tabSpec);
    }
}

namespace Android.App
{
    using Android.Content;
    using Android.Content.PM;
    using Android.OS;
    using Android.Views;

    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool NoHistory { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
    }

    public class Application : Context
    {
        /// <summary>The process's application context; the host sets it before any activity is created.</summary>
        public static Context Context { get; set; }
    }

    public class Activity : Context, IWindowManager
    {
        public Window Window { get; } = new Window();

        public IWindowManager WindowManager => this;

        public Display DefaultDisplay { get; } = new Display();

        public Application Application => ApplicationContext as Application;

        public ScreenOrientation RequestedOrientation { get; set; }

        public bool IsFinishing { get; private set; }

        /// <summary>The host's create step (Android calls OnCreate when it starts the activity).</summary>
        public void PerformCreate(Bundle savedInstanceState) => OnCreate(savedInstanceState);

        protected virtual void OnCreate(Bundle savedInstanceState) { }

        protected virtual void OnStart() { }

        public virtual void SetContentView(int layoutResId) { }

        public virtual void SetContentView(View view) { }

        public View FindViewById(int id) => Window.DecorView.FindViewById(id);

        public T FindViewById<T>(int id) where T : View => FindViewById(id) as T;

        public void StartActivity(Intent intent) => ActivityHost.Start(this, intent);

        public void StartActivityForResult(Intent intent, int requestCode) => ActivityHost.Start(this, intent);

        public virtual void Finish()
        {
            IsFinishing = true;
            ActivityHost.Remove(this);
        }
    }

    /// <summary>
    /// Stand-in for Android's activity manager: creates the activity an intent names, keeps the
    /// back stack, and hands the intent's payload to whoever waits for new activities.
    /// </summary>
    public static class ActivityHost
    {
        public static readonly List<Activity> BackStack = new List<Activity>();

        /// <summary>Runs for each activity the host creates, before it joins the stack.</summary>
        public static event Action<Activity, Intent> Created;

        public static Activity Top => BackStack.LastOrDefault();

        public static void Start(Context from, Intent intent)
        {
            var activity = (Activity)Activator.CreateInstance(intent.Type);
            Created?.Invoke(activity, intent);
            if ((intent.Flags & ActivityFlags.ClearTask) != 0)
                BackStack.Clear();
            BackStack.Add(activity);
        }

        public static void Remove(Activity activity) => BackStack.Remove(activity);
    }
}

namespace Java.Lang
{
    public static class Math
    {
        public static float Min(float a, float b) => System.Math.Min(a, b);

        public static int Round(float a) => (int)System.Math.Floor(a + 0.5f);
    }
}

namespace Java.Util
{
    /// <summary>The default locale follows the current culture.</summary>
    public class Locale
    {
        public static Locale Default => new Locale();

        public string Country
        {
            get
            {
                var culture = CultureInfo.CurrentCulture;
                return culture.IsNeutralCulture || culture.Name.Length == 0 ? string.Empty : new RegionInfo(culture.Name).TwoLetterISORegionName;
            }
        }

        public string ISO3Language => CultureInfo.CurrentCulture.ThreeLetterISOLanguageName;
    }
}

namespace Android.Support.Design.Widget
{
    using Android.Views;
    using Android.Widget;

    /// <summary>Records each snackbar shown, with the text it carries.</summary>
    public class Snackbar
    {
        public static readonly List<string> Shown = new List<string>();

        private Snackbar() { }

        public ViewGroup View { get; private set; }

        public static Snackbar Make(View view, string text, int duration)
        {
            var layout = new ViewGroup();
            layout.AddView(new TextView { Text = text });
            return new Snackbar { View = layout };
        }

        public void Show()
        {
            lock (Shown) Shown.Add(((TextView)View.GetChildAt(0)).Text);
        }
    }
}

namespace Android.Support.V7.Widget
{
    using Android.Graphics.Drawables;

    public class Toolbar : Android.Views.ViewGroup
    {
        public class MenuItemClickEventArgs : EventArgs { }

        public string Title { get; set; }

        public Drawable NavigationIcon { get; set; }

        public event EventHandler<MenuItemClickEventArgs> MenuItemClick;

        public void InflateMenu(int resId) { }
    }
}
