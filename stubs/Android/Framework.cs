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

    /// <summary>The Java name a class is registered under.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name) { Name = name; }

        public string Name { get; }
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges { Orientation = 128, ScreenSize = 1024 }

    public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1 }

    public class PackageInfo
    {
        public int VersionCode { get; set; }
        public string VersionName { get; set; }
    }

    /// <summary>Only the app itself is installed here: other packages are not found.</summary>
    public class PackageManager
    {
        public class NameNotFoundException : Exception
        {
            public NameNotFoundException(string name) : base(name) { }
        }

        private readonly string _packageName;

        public PackageManager(string packageName) { _packageName = packageName; }

        public PackageInfo GetPackageInfo(string packageName, int flags)
            => packageName == _packageName ? new PackageInfo { VersionCode = 1, VersionName = "1.0" } : throw new NameNotFoundException(packageName);
    }
}

namespace Android.OS
{
    public class Bundle { }

    public class Vibrator
    {
        public void Vibrate(long milliseconds) { }
    }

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

    public static class TypedValue
    {
        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics)
            => unit == ComplexUnitType.Px ? value : value * metrics.Density;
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

        public static Color Rgb(int red, int green, int blue) => new Color(red, green, blue);

        /// <summary>"#rrggbb" or "#aarrggbb".</summary>
        public static Color ParseColor(string colorString)
        {
            var argb = Convert.ToUInt32(colorString.TrimStart('#'), 16);
            var alpha = colorString.Length == 7 ? 255 : (int)(argb >> 24);
            return new Color((int)(argb >> 16) & 255, (int)(argb >> 8) & 255, (int)argb & 255, alpha);
        }
    }

    public static class PorterDuff
    {
        public enum Mode { SrcAtop }
    }

    /// <summary>Bitmaps are blank here: nothing is decoded.</summary>
    public class Bitmap : IDisposable
    {
        public enum Config { Rgb565 }

        public void Dispose() { }
    }

    public static class BitmapFactory
    {
        public class Options
        {
            public int InSampleSize { get; set; }
            public bool InPreferQualityOverSpeed { get; set; }
            public Bitmap.Config InPreferredConfig { get; set; }
        }

        public static Bitmap DecodeFile(string pathName) => new Bitmap();

        public static Bitmap DecodeFile(string pathName, Options opts) => new Bitmap();

        public static Bitmap DecodeResource(Content.Res.Resources res, int id) => new Bitmap();

        public static Bitmap DecodeResource(Content.Res.Resources res, int id, Options opts) => new Bitmap();
    }
}

namespace Android.Graphics.Drawables
{
    using Android.Graphics;

    public class Drawable
    {
        protected Drawable() { }

        public Drawable(int resourceId) { ResourceId = resourceId; }

        public int ResourceId { get; }

        public void SetColorFilter(Color color, PorterDuff.Mode mode) { }
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color) { }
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

        public Graphics.Color GetColor(int id) => Graphics.Color.White;

        /// <summary>No dimension values are loaded here.</summary>
        public float GetDimension(int id) => 0f;
    }

    public class Configuration { }
}

namespace Android.Content
{
    using Android.Content.Res;

    [Flags]
    public enum ActivityFlags { NewTask = 0x10000000, ClearTask = 0x8000 }

    public class Context
    {
        public const string VibratorService = "vibrator";

        public virtual Resources Resources { get; } = new Resources();

        public virtual Context ApplicationContext => App.Application.Context;

        public virtual string PackageName => "com.velmerex.android";

        public virtual PM.PackageManager PackageManager => new PM.PackageManager(PackageName);

        public virtual object GetSystemService(string name) => name == VibratorService ? new OS.Vibrator() : null;
    }

    /// <summary>No other app is installed here to take an intent that names no activity.</summary>
    public class ActivityNotFoundException : Exception
    {
        public ActivityNotFoundException(string message) : base(message) { }
    }

    public class Intent
    {
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionDial = "android.intent.action.DIAL";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string ExtraText = "android.intent.extra.TEXT";

        public Intent(Context packageContext, Type type)
        {
            Type = type;
        }

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(string action, Net.Uri uri)
        {
            Action = action;
        }

        public string Action { get; }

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

        public Intent PutExtra(string name, object value) => this;

        public Intent SetType(string type) => this;

        public Intent SetData(Net.Uri data) => this;
    }
}

namespace Android.Net
{
    public class Uri
    {
        private Uri() { }

        public static Uri Parse(string uriString) => new Uri();
    }
}

namespace Android.Views
{
    using Android.Content;
    using Android.Graphics.Drawables;
    using Android.Util;

    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    [Flags]
    public enum GravityFlags { Center = 17, CenterHorizontal = 1, CenterVertical = 16, Right = 5 }

    [Flags]
    public enum WindowManagerFlags { KeepScreenOn = 128 }

    [Flags]
    public enum SoftInput { StateHidden = 2, AdjustResize = 16 }

    public enum MotionEventActions { Down = 0, Up = 1, Move = 2 }

    public class MotionEvent
    {
        public MotionEventActions Action { get; set; }
        public float RawX { get; set; }
        public float RawY { get; set; }
        public float X { get; set; }
        public float Y { get; set; }

        public float GetX() => X;

        public float GetY() => Y;
    }

    public interface IMenuItem
    {
        int ItemId { get; }
    }

    public class LayoutInflater { }

    public class View
    {
        public interface IOnClickListener
        {
            void OnClick(View v);
        }

        public interface IOnTouchListener
        {
            bool OnTouch(View v, MotionEvent e);
        }

        public View() { }

        public View(Context context) { }

        public event EventHandler Click;

        public int Id { get; set; }

        public object Tag { get; set; }

        public string ContentDescription { get; set; }

        public ViewStates Visibility { get; set; }

        public Drawable Background { get; set; }

        /// <summary>Nothing is laid out here, so views have no size.</summary>
        public int Width => 0;

        public int Height => 0;

        public float TranslationX { get; set; }

        public float TranslationY { get; set; }

        public int ScrollY { get; set; }

        private float _x;
        private float _y;

        public float GetX() => _x;

        public float GetY() => _y;

        public void SetX(float x) => _x = x;

        public void SetY(float y) => _y = y;

        public void BringToFront() { }

        public void GetLocationOnScreen(int[] location)
        {
            location[0] = (int)_x;
            location[1] = (int)_y;
        }

        public void Measure(int widthMeasureSpec, int heightMeasureSpec) { }

        public void StartAnimation(Animations.Animation animation) { }

        public void SetBackgroundResource(int resid) { }

        public void SetOnTouchListener(IOnTouchListener l) { }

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
        public class LayoutParams
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height) { Width = width; Height = height; }

            public int Width { get; }
            public int Height { get; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height) { }

            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
            public int RightMargin { get; set; }

            public void SetMargins(int left, int top, int right, int bottom)
            {
                LeftMargin = left;
                TopMargin = top;
                RightMargin = right;
            }
        }

        public ViewGroup() { }

        public ViewGroup(Context context) : base(context) { }

        private readonly List<View> _children = new List<View>();

        public int ChildCount => _children.Count;

        public View GetChildAt(int index) => index < _children.Count ? _children[index] : null;

        public void AddView(View child)
        {
            child.Parent = this;
            _children.Add(child);
        }

        public void AddView(View child, LayoutParams @params)
        {
            child.LayoutParameters = @params;
            AddView(child);
        }

        public void RemoveView(View view)
        {
            if (_children.Remove(view))
                view.Parent = null;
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

        public void AddFlags(WindowManagerFlags flags) { }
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

    public class TextChangedEventArgs : EventArgs { }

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

    public enum Orientation { Horizontal = 0, Vertical = 1 }

    public class FrameLayout : ViewGroup
    {
        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }

            public LayoutParams(int width, int height, GravityFlags gravity) : base(width, height) { Gravity = gravity; }

            public GravityFlags Gravity { get; set; }
        }

        public FrameLayout() { }

        public FrameLayout(Context context) : base(context) { }
    }

    public class LinearLayout : ViewGroup
    {
        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }

            public LayoutParams(int width, int height, float weight) : base(width, height) { Weight = weight; }

            public float Weight { get; set; }

            public GravityFlags Gravity { get; set; }
        }

        public LinearLayout() { }

        public LinearLayout(Context context) : base(context) { }

        public Orientation Orientation { get; set; }

        public void SetGravity(GravityFlags gravity) { }
    }

    public class ScrollView : FrameLayout
    {
        public void ScrollTo(int x, int y) => ScrollY = y;
    }

    public class ImageView : View
    {
        public class ScaleType
        {
            private ScaleType() { }

            public static readonly ScaleType FitXy = new ScaleType();
            public static readonly ScaleType CenterCrop = new ScaleType();
        }

        public ImageView() { }

        public ImageView(Context context) : base(context) { }

        public int ImageResource { get; private set; }

        public void SetImageResource(int resId) => ImageResource = resId;

        public void SetImageBitmap(Graphics.Bitmap bm) { }

        public void SetScaleType(ScaleType scaleType) { }
    }

    public class TextView : View
    {
        public TextView() { }

        public TextView(Context context) : base(context) { }

        public event EventHandler<Text.TextChangedEventArgs> TextChanged;

        public string Text { get; set; }

        public string Hint { get; set; }

        public GravityFlags Gravity { get; set; }

        public float TextSize { get; set; }

        public void SetMaxLines(int maxlines) { }

        public Text.ISpanned TextFormatted
        {
            get { return null; }
            set { Text = value?.Text; }
        }

        public void SetTextColor(Android.Graphics.Color color) { }

        public void SetTextSize(Util.ComplexUnitType unit, float size) { }
    }

    public class EditText : TextView { }

    public class Button : TextView { }

    public class CheckedTextView : TextView { }

    public class CompoundButton : Button
    {
        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }

            public bool IsChecked { get; }
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public bool Checked { get; set; }
    }

    public class RadioButton : CompoundButton { }

    public class CheckBox : CompoundButton { }

    public class Switch : CompoundButton { }

    public class SeekBar : View
    {
        public class ProgressChangedEventArgs : EventArgs { }

        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

        public int Progress { get; set; }
    }

    public class AdapterView : ViewGroup
    {
        public interface IOnItemSelectedListener
        {
            void OnItemSelected(AdapterView parent, View view, int position, long id);
            void OnNothingSelected(AdapterView parent);
        }

        public class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(int position) { Position = position; }

            public int Position { get; }
        }

        public event EventHandler<ItemSelectedEventArgs> ItemSelected;

        public IOnItemSelectedListener OnItemSelectedListener { get; set; }
    }

    public class AbsListView : AdapterView { }

    public class ListView : AbsListView { }

    public class Spinner : AdapterView
    {
        public void SetSelection(int position) { }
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
        public SoftInput WindowSoftInputMode { get; set; }
    }

    public class Application : Context
    {
        /// <summary>The app's Personal folder (its files directory) exists, as installing the app makes it on a device.</summary>
        public Application()
        {
            Directory.CreateDirectory(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal, System.Environment.SpecialFolderOption.DoNotVerify));
        }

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

        public bool IsDestroyed { get; }

        /// <summary>The intent that started the activity.</summary>
        public Intent Intent { get; set; }

        public string Title { get; set; }

        public LayoutInflater LayoutInflater { get; } = new LayoutInflater();

        /// <summary>The host's create step (Android calls OnCreate when it starts the activity).</summary>
        public void PerformCreate(Bundle savedInstanceState) => OnCreate(savedInstanceState);

        /// <summary>The host's start step (Android calls OnStart when the activity becomes visible).</summary>
        public void PerformStart() => OnStart();

        protected virtual void OnCreate(Bundle savedInstanceState) { }

        protected virtual void OnStart() { }

        protected virtual void OnRestart() { }

        protected virtual void OnResume() { }

        protected virtual void OnPause() { }

        protected virtual void OnStop() { }

        protected virtual void OnDestroy() { }

        public virtual void OnBackPressed() => Finish();

        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;

        public virtual void OnConfigurationChanged(Content.Res.Configuration newConfig) { }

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
            if (intent.Type == null)
                throw new ActivityNotFoundException("No activity found to handle " + intent.Action);
            var activity = (Activity)Activator.CreateInstance(intent.Type);
            activity.Intent = intent;
            Created?.Invoke(activity, intent);
            if ((intent.Flags & ActivityFlags.ClearTask) != 0)
                BackStack.Clear();
            BackStack.Add(activity);
        }

        public static void Remove(Activity activity) => BackStack.Remove(activity);
    }

    /// <summary>The activities of a tab host; tabs are not started here.</summary>
    public class LocalActivityManager
    {
        public Activity GetActivity(string id) => null;
    }

    /// <summary>No dialog is shown here; the picked date is never set.</summary>
    public class DatePickerDialog
    {
        public class DateSetEventArgs : EventArgs
        {
            public DateSetEventArgs(DateTime date) { Date = date; }

            public DateTime Date { get; }
        }

        public DatePickerDialog(Context context, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth) { }

        public void Show() { }
    }

    /// <summary>No dialog is shown here; the picked time is never set.</summary>
    public class TimePickerDialog
    {
        public class TimeSetEventArgs : EventArgs
        {
            public TimeSetEventArgs(int hourOfDay, int minute) { HourOfDay = hourOfDay; Minute = minute; }

            public int HourOfDay { get; }
            public int Minute { get; }
        }

        public TimePickerDialog(Context context, EventHandler<TimeSetEventArgs> callBack, int hourOfDay, int minute, bool is24HourView) { }

        public void Show() { }
    }
}

namespace Java.Lang
{
    public static class Math
    {
        public static float Min(float a, float b) => System.Math.Min(a, b);

        public static int Round(float a) => (int)System.Math.Floor(a + 0.5f);

        public static long Round(double a) => (long)System.Math.Floor(a + 0.5d);

        public static double Floor(double a) => System.Math.Floor(a);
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

        public void SetNavigationOnClickListener(IOnClickListener listener) { }
    }
}

namespace Android.Views.Animations
{
    using Android.Content;

    public enum RepeatMode { Reverse = 2 }

    /// <summary>Nothing is drawn here, so animations only keep their settings.</summary>
    public class Animation
    {
        public long Duration { get; set; }
        public int RepeatCount { get; set; }
        public RepeatMode RepeatMode { get; set; }

        public void Start() { }

        public void Reset() { }

        public void Cancel() { }
    }

    public class AlphaAnimation : Animation
    {
        public AlphaAnimation(float fromAlpha, float toAlpha) { }
    }

    public static class AnimationUtils
    {
        public static Animation LoadAnimation(Context context, int id) => new Animation();
    }
}

namespace Android.Animation
{
    /// <summary>Nothing is drawn here: a started animator ends at once.</summary>
    public class ObjectAnimator
    {
        public event EventHandler AnimationEnd;

        public static ObjectAnimator OfFloat(object target, string propertyName, params float[] values) => new ObjectAnimator();

        public ObjectAnimator SetDuration(long duration) => this;

        public void Start() => AnimationEnd?.Invoke(this, EventArgs.Empty);
    }
}
