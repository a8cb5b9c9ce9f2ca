// Plain stand-in for the Android host (Xamarin.Android's Android.* and Java.* types): no device,
// window or drawing here. It does Android's part so the app's own screen code runs: the host
// (ActivityHost) runs the activity lifecycle and a main-thread queue, layouts are built from the
// app's layout files, other apps record the intents they take, toasts and snackbars record what
// they show. It holds only what the app's code calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        /// <summary>
        /// This has an empty body here, while Xamarin.Android updates the resource id values of
        /// referenced libraries.
        /// </summary>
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
    public class Bundle
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public object Get(string key) => _values.TryGetValue(key, out var value) ? value : null;

        internal void Put(string key, object value) => _values[key] = value;
    }

    public class Vibrator
    {
        public void Vibrate(long milliseconds) { }
    }

    public enum BuildVersionCodes { Lollipop = 21, M = 23 }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>
            /// This is fixed at M (23) unless a caller sets it, unlike Android, where it is the
            /// device's read-only API level.
            /// </summary>
            public static BuildVersionCodes SdkInt { get; set; } = BuildVersionCodes.M;
        }
    }
}

namespace Android.Util
{
    public enum ComplexUnitType { Px = 0, Dip = 1, Sp = 2 }

    public class DisplayMetrics
    {
        /// <summary>
        /// A new instance already holds a 1080 by 1920 screen at density 3, and Display.GetMetrics
        /// leaves it unchanged; on Android the fields start at zero until GetMetrics fills them
        /// from the display.
        /// </summary>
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
            // Only hex is read: "#80FF0000" gives alpha 128, red 255, green 0, blue 0, and a
            // 7-character string such as "#FF0000" gets alpha 255; color names that Android's
            // parseColor accepts, such as "red", make Convert.ToUInt32 throw here.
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

        /// <summary>
        /// Any path gives a blank bitmap, even one with no file behind it; Android's DecodeFile
        /// returns null when the file cannot be decoded.
        /// </summary>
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

        /// <summary>
        /// Every id gives a drawable that only carries the id, and GetColor gives white for every
        /// id; Android throws Resources.NotFoundException for an unknown id.
        /// </summary>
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

        /// <summary>
        /// Only the vibrator service exists here; every other name gives null, while Android
        /// returns the system service it names.
        /// </summary>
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
            Data = uri;
        }

        public string Action { get; }

        public Net.Uri Data { get; private set; }

        public OS.Bundle Extras { get; } = new OS.Bundle();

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

        public Intent PutExtra(string name, object value)
        {
            Extras.Put(name, value);
            return this;
        }

        /// <summary>
        /// The MIME type is dropped, unlike Android, which stores it and clears any data set
        /// before.
        /// </summary>
        public Intent SetType(string type) => this;

        public Intent SetData(Net.Uri data)
        {
            Data = data;
            return this;
        }
    }
}

namespace Android.Net
{
    public class Uri
    {
        private readonly string _uriString;

        private Uri(string uriString) { _uriString = uriString; }

        public string Scheme => _uriString.Contains(':') ? _uriString.Substring(0, _uriString.IndexOf(':')) : null;

        public static Uri Parse(string uriString) => new Uri(uriString);

        public override string ToString() => _uriString;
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

    /// <summary>
    /// Builds a view tree from the app's layout file (embedded in the assembly of the context's
    /// class as layout/&lt;name&gt;.xml, the name being the lower-cased field of its Resource.Layout):
    /// element name -> the stand-in's view class, @+id/Name -> Resource.Id.Name, layout_width and
    /// layout_height -> layout params of the parent's kind. MvxBind is not evaluated.
    /// </summary>
    public class LayoutInflater
    {
        private static readonly Dictionary<string, Type> ViewTypes = new Dictionary<string, Type>();
        private readonly Context _context;

        public LayoutInflater(Context context) { _context = context; }

        /// <summary>With a root the tree is added to it and the root is returned, else the tree.</summary>
        public View Inflate(int resource, ViewGroup root)
        {
            var view = Build(Load("Layout", resource).Root, root);
            if (root == null)
                return view;
            root.AddView(view);
            return root;
        }

        /// <summary>The app's resource file of that kind (Layout, Menu), embedded as &lt;kind&gt;/&lt;name&gt;.xml.</summary>
        internal XDocument Load(string kind, int resource)
        {
            var name = kind.ToLowerInvariant() + "/" + AppResource(kind).GetFields().First(f => (int)f.GetValue(null) == resource).Name.ToLowerInvariant() + ".xml";
            using (var stream = _context.GetType().Assembly.GetManifestResourceStream(name) ?? throw new FileNotFoundException(name))
                return XDocument.Load(stream);
        }

        /// <summary>A class of the app's Resource (Layout, Menu, Id), in the assembly of the context's class.</summary>
        private Type AppResource(string kind) => _context.GetType().Assembly.GetTypes().First(t => t.Name == "Resource" && t.GetNestedType(kind) != null).GetNestedType(kind);

        private View Build(XElement element, ViewGroup parent)
        {
            var type = ViewType(element.Name.LocalName);
            // A view class with a (Context) constructor gets the inflater's context, and the
            // others are made with no arguments; Android calls the (Context, AttributeSet)
            // constructor and lets the view read its own attributes.
            var view = (View)(type.GetConstructor(new[] { typeof(Context) }) != null ? Activator.CreateInstance(type, _context) : Activator.CreateInstance(type));
            XNamespace android = "http://schemas.android.com/apk/res/android";
            string Attribute(string name) => (string)element.Attribute(android + name);
            // Of the android: attributes only id, orientation, visibility, text and the layout
            // ones are applied; every other attribute is ignored, while Android applies each one
            // the view class knows.
            if (Attribute("id") != null)
                view.Id = IdOf(Attribute("id"));
            if (Attribute("orientation") != null)
                ((Widget.LinearLayout)view).Orientation = Attribute("orientation") == "vertical" ? Widget.Orientation.Vertical : Widget.Orientation.Horizontal;
            if (Attribute("visibility") != null)
                view.Visibility = Attribute("visibility") == "gone" ? ViewStates.Gone : Attribute("visibility") == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
            if (Attribute("text") != null)
                ((Widget.TextView)view).Text = Attribute("text");
            if (parent != null)
            {
                int width = Size(Attribute("layout_width")), height = Size(Attribute("layout_height"));
                // Only width, height and, under a LinearLayout, layout_weight are read; margins
                // and gravity in the file stay at their defaults.
                view.LayoutParameters = parent is Widget.LinearLayout ? new Widget.LinearLayout.LayoutParams(width, height, float.Parse(Attribute("layout_weight") ?? "0", CultureInfo.InvariantCulture))
                    : parent is Widget.FrameLayout ? new Widget.FrameLayout.LayoutParams(width, height)
                    : new ViewGroup.MarginLayoutParams(width, height);
            }
            // Children are built depth first and added in file order, so GetChildAt follows the
            // file; an element with children must name a ViewGroup class.
            foreach (var child in element.Elements())
                ((ViewGroup)view).AddView(Build(child, (ViewGroup)view));
            return view;
        }

        /// <summary>A full class name (any case, as Java packages are lower case), else Android.Widget or Android.Views.</summary>
        private static Type ViewType(string name)
        {
            lock (ViewTypes)
            {
                if (!ViewTypes.TryGetValue(name, out var type))
                {
                    var types = typeof(View).Assembly.GetTypes();
                    type = name.Contains('.') ? types.FirstOrDefault(t => string.Equals(t.FullName, name, StringComparison.OrdinalIgnoreCase))
                        : types.FirstOrDefault(t => t.FullName == "Android.Widget." + name) ?? types.FirstOrDefault(t => t.FullName == "Android.Views." + name);
                    ViewTypes[name] = type ?? throw new InvalidOperationException("Error inflating class " + name);
                }
                return type;
            }
        }

        /// <summary>"@+id/Name" is the app's Resource.Id.Name, "@android:id/name" Android.Resource.Id; an id no code names stays 0.</summary>
        private int IdOf(string value)
        {
            var name = value.Substring(value.IndexOf('/') + 1);
            var ids = value.StartsWith("@android:") ? typeof(Android.Resource.Id) : AppResource("Id");
            // The exact field name is tried first, then any field that matches when case is
            // ignored; Android's generated ids only ever match the exact name.
            var field = ids.GetField(name) ?? ids.GetFields().FirstOrDefault(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase));
            return field == null ? 0 : (int)field.GetValue(null);
        }

        private int Size(string value)
        {
            if (value == "match_parent" || value == "fill_parent")
                return ViewGroup.LayoutParams.MatchParent;
            if (value == null || value == "wrap_content")
                return ViewGroup.LayoutParams.WrapContent;
            var number = float.Parse(new string(value.TakeWhile(c => char.IsDigit(c) || c == '.').ToArray()), CultureInfo.InvariantCulture);
            // The number is read up to the first other character, so "16dp" gives 16 and, at
            // density 3, 48, while "10px" stays 10; sp, dip and any other suffix are scaled like
            // dp.
            return value.EndsWith("px") ? (int)number : (int)Math.Round(number * _context.Resources.DisplayMetrics.Density);
        }
    }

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

        /// <summary>A tap: runs the view's click handler on the main thread.</summary>
        public virtual bool PerformClick()
        {
            if (Click == null)
                return false;
            // The handler runs inside a main-thread message, so a start or finish it asks for runs
            // after it; Android calls the listener directly.
            App.ActivityHost.RunOnMainThread(() => Click(this, EventArgs.Empty));
            return true;
        }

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
            // This gives the position set with SetX and SetY, without adding the parents'
            // positions or translation as Android does.
            location[0] = (int)_x;
            location[1] = (int)_y;
        }

        public void Measure(int widthMeasureSpec, int heightMeasureSpec) { }

        public void StartAnimation(Animations.Animation animation) { }

        public void SetBackgroundResource(int resid) { }

        private IOnTouchListener _touchListener;

        public void SetOnTouchListener(IOnTouchListener l) => _touchListener = l;

        /// <summary>A touch (down, move, up): the view's touch listener gets it on the main thread.</summary>
        public bool DispatchTouchEvent(MotionEvent e)
        {
            var handled = false;
            // Only this view's own touch listener gets the event; it is not dispatched to children
            // or to default touch handling as on Android.
            App.ActivityHost.RunOnMainThread(() => handled = _touchListener?.OnTouch(this, e) == true);
            return handled;
        }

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

        public void RemoveAllViews()
        {
            foreach (var child in _children.ToList())
                RemoveView(child);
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
            public const int Home = 16908332;
            public const int Tabcontent = 16908305;
            public const int Tabhost = 16908306;
            public const int Tabs = 16908307;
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

        /// <summary>
        /// Setting Text raises no TextChanged, unlike Android, where each text change reaches the
        /// TextChanged handlers.
        /// </summary>
        public string Text { get; set; }

        public string Hint { get; set; }

        public GravityFlags Gravity { get; set; }

        public float TextSize { get; set; }

        public void SetMaxLines(int maxlines) { }

        public Text.ISpanned TextFormatted
        {
            // This always reads as null; a set keeps only the plain text in Text.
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

        private bool _checked;

        public bool Checked
        {
            get { return _checked; }
            set
            {
                if (_checked == value)
                    return;
                _checked = value;
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
                if (value)
                    (Parent as RadioGroup)?.Check(this);
            }
        }

        /// <summary>A tap toggles the button, then runs its click handler.</summary>
        public override bool PerformClick()
        {
            App.ActivityHost.RunOnMainThread(Toggle);
            return base.PerformClick();
        }

        public virtual void Toggle() => Checked = !Checked;
    }

    /// <summary>A tap checks it; only its group unchecks it.</summary>
    public class RadioButton : CompoundButton
    {
        public override void Toggle() => Checked = true;
    }

    public class RadioGroup : LinearLayout
    {
        /// <summary>Checking one of its radio buttons unchecks the one checked before.</summary>
        internal void Check(CompoundButton button)
        {
            for (var i = 0; i < ChildCount; i++)
                if (GetChildAt(i) is RadioButton other && other != button)
                    other.Checked = false;
        }
    }

    public class ImageButton : ImageView { }

    public class ProgressBar : View { }

    public class CheckBox : CompoundButton { }

    public class Switch : CompoundButton { }

    public class SeekBar : View
    {
        public class ProgressChangedEventArgs : EventArgs { }

        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

        /// <summary>
        /// Setting Progress raises no ProgressChanged, while Android reports each change of
        /// progress.
        /// </summary>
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

        /// <summary>Hands a picked position to the listener and the ItemSelected handlers, on the main thread.</summary>
        protected void Selected(int position) => App.ActivityHost.RunOnMainThread(() =>
        {
            // The listener gets no view and the position as the row id; Android passes the
            // selected row's view and the adapter's item id.
            OnItemSelectedListener?.OnItemSelected(this, null, position, position);
            ItemSelected?.Invoke(this, new ItemSelectedEventArgs(position));
        });
    }

    public class AbsListView : AdapterView { }

    public class ListView : AbsListView { }

    public class Spinner : AdapterView
    {
        public int SelectedItemPosition { get; private set; }

        /// <summary>A pick: a new position is selected.</summary>
        public void SetSelection(int position)
        {
            // The selection starts at 0, and picking the current position raises nothing, so a
            // first pick of 0 is never reported; Android reports the initial selection once the
            // spinner is laid out.
            if (position == SelectedItemPosition)
                return;
            SelectedItemPosition = position;
            Selected(position);
        }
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

        private App.LocalActivityManager _activityManager;

        public TabWidget TabWidget => FindViewById<TabWidget>(Android.Resource.Id.Tabs);

        public TabSpec NewTabSpec(string tag) => new TabSpec(tag);

        public void Setup(App.LocalActivityManager activityGroup) => _activityManager = activityGroup;

        /// <summary>Android's default indicator (an icon and the label) joins the tab widget, and the tab's activity is started.</summary>
        public void AddTab(TabSpec tabSpec)
        {
            var indicator = new LinearLayout();
            indicator.AddView(new ImageView(), new LinearLayout.LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent));
            indicator.AddView(new TextView { Text = tabSpec.Indicator }, new LinearLayout.LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent));
            TabWidget.AddView(indicator, new LinearLayout.LayoutParams(0, LayoutParams.MatchParent, 1));
            // Each added tab's activity starts at once and then follows the holder's state;
            // Android starts an intent tab's activity only when that tab is shown. Setup must come
            // first, and the layout must hold a view with the tabs id.
            _activityManager.StartActivity(tabSpec.Tag, tabSpec.Content);
        }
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
        /// <summary>Lifecycle states, in order; the host moves an activity up or down one step at a time.</summary>
        internal const int Destroyed = 0, Initialized = 1, Created = 2, Started = 3, Resumed = 4;

        private bool _stopped;

        public Activity()
        {
            LayoutInflater = new LayoutInflater(this);
        }

        public Window Window { get; } = new Window();

        public IWindowManager WindowManager => this;

        public Display DefaultDisplay { get; } = new Display();

        public Application Application => ApplicationContext as Application;

        public ScreenOrientation RequestedOrientation { get; set; }

        public bool IsFinishing { get; internal set; }

        public bool IsDestroyed => State == Destroyed;

        /// <summary>The intent that started the activity.</summary>
        public Intent Intent { get; set; }

        /// <summary>The activity this one is embedded in (a tab's activity), else null.</summary>
        public Activity Parent { get; internal set; }

        public string Title { get; set; }

        public LayoutInflater LayoutInflater { get; }

        internal int State { get; private set; } = Initialized;

        /// <summary>True while one of the activity's lifecycle methods runs.</summary>
        internal bool InStep { get; private set; }

        /// <summary>Moves the activity through its lifecycle methods to the state; its children follow.</summary>
        internal void MoveTo(int target)
        {
            while (State != target && State != Destroyed)
            {
                if (State < target)
                {
                    var next = State + 1;
                    // The create step always gets a null bundle, because no saved state is kept or
                    // restored here. Going from Initialized to Resumed runs OnCreate, OnStart and
                    // OnResume, with OnRestart before OnStart after a stop; StateChanged moves the
                    // children after each step up.
                    Step(next == Created ? () => OnCreate(null) : next == Started ? () => { if (_stopped) OnRestart(); OnStart(); } : (Action)OnResume);
                    State = next;
                    StateChanged(next);
                }
                else
                {
                    var next = State == Created ? Destroyed : State - 1;
                    // On the way down, the children move before the activity's own OnPause, OnStop
                    // or OnDestroy, and Created goes straight to Destroyed.
                    StateChanged(next);
                    Step(State == Resumed ? OnPause : State == Started ? OnStop : State == Created ? OnDestroy : (Action)(() => { }));
                    _stopped |= State == Started;
                    State = next;
                }
            }
        }

        private void Step(Action lifecycleMethod)
        {
            InStep = true;
            try
            {
                lifecycleMethod();
            }
            finally
            {
                InStep = false;
            }
        }

        /// <summary>Brings what the activity holds (fragments, tab activities) to its new state.</summary>
        internal virtual void StateChanged(int state) { }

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

        public virtual void OnContentChanged() { }

        private ViewGroup ContentFrame => (ViewGroup)Window.DecorView.FindViewById(Android.Resource.Id.Content);

        public virtual void SetContentView(int layoutResId)
        {
            ContentFrame.RemoveAllViews();
            LayoutInflater.Inflate(layoutResId, ContentFrame);
            OnContentChanged();
        }

        public virtual void SetContentView(View view)
        {
            ContentFrame.RemoveAllViews();
            ContentFrame.AddView(view);
            OnContentChanged();
        }

        public View FindViewById(int id) => Window.DecorView.FindViewById(id);

        public T FindViewById<T>(int id) where T : View => FindViewById(id) as T;

        /// <summary>
        /// The action always runs at once as a nested message, while Android posts it when the
        /// caller is not on the UI thread.
        /// </summary>
        public void RunOnUiThread(Action action) => ActivityHost.RunOnMainThread(action);

        public void StartActivity(Intent intent) => ActivityHost.Start(this, intent);

        /// <summary>
        /// The request code is dropped and no result ever comes back, so this is a plain start.
        /// </summary>
        public void StartActivityForResult(Intent intent, int requestCode) => ActivityHost.Start(this, intent);

        /// <summary>A tab's activity finishes the activity it is embedded in, as Android does.</summary>
        public virtual void Finish()
        {
            IsFinishing = true;
            if (Parent != null)
                Parent.Finish();
            else
                ActivityHost.Finish(this);
        }
    }

    /// <summary>
    /// Stand-in for Android's activity manager and main thread: creates the activity an intent
    /// names and runs its lifecycle as Android does, keeps the back stack, hands an intent that
    /// names no activity to another app (a browser for http(s) views, a mail app for mailto: and
    /// send intents; none takes other schemes), and runs the main thread's queue: async steps of
    /// the screens continue on it when the host runs it (RunUntilIdle).
    /// </summary>
    public static class ActivityHost
    {
        private static readonly MainLooper Looper = new MainLooper();
        private static readonly Queue<Action> Deferred = new Queue<Action>();
        private static int _depth;

        public static readonly List<Activity> BackStack = new List<Activity>();

        /// <summary>The intents other apps took, with the app that took each ("browser", "mail", "dialer").</summary>
        public static readonly List<(string App, Intent Intent)> OtherApps = new List<(string App, Intent Intent)>();

        /// <summary>Runs for each activity the host creates, before its create step.</summary>
        public static event Action<Activity, Intent> Created;

        public static Activity Top => BackStack.LastOrDefault();

        /// <summary>
        /// The top activity pauses, the new one is created, started and resumed, then the one under
        /// it stops (and is finished when it keeps no history); ClearTask destroys the old ones. A
        /// start asked for while the main thread is busy runs when the current message is done.
        /// </summary>
        public static void Start(Context from, Intent intent)
        {
            if (intent.Type == null)
            {
                TakeByOtherApp(intent);
                return;
            }
            // Outside any main-thread message the whole switch runs before Start returns, while
            // Android always posts it; inside a message it waits in Deferred until that message
            // ends.
            Defer(() =>
            {
                var below = Top;
                var cleared = (intent.Flags & ActivityFlags.ClearTask) != 0 ? BackStack.ToList() : new List<Activity>();
                below?.MoveTo(Activity.Started);
                var activity = Create(intent, null);
                BackStack.Add(activity);
                activity.MoveTo(Activity.Resumed);
                below?.MoveTo(Activity.Created);
                if (below != null && (Attribute.GetCustomAttribute(below.GetType(), typeof(ActivityAttribute)) as ActivityAttribute)?.NoHistory == true)
                    cleared.Add(below);
                foreach (var old in cleared)
                {
                    old.IsFinishing = true;
                    old.MoveTo(Activity.Destroyed);
                    BackStack.Remove(old);
                }
            });
        }

        internal static Activity Create(Intent intent, Activity parent)
        {
            var activity = (Activity)Activator.CreateInstance(intent.Type);
            activity.Intent = intent;
            activity.Parent = parent;
            Created?.Invoke(activity, intent);
            return activity;
        }

        /// <summary>The activity pauses, the one below restarts and resumes, then the finished one stops and is destroyed.</summary>
        internal static void Finish(Activity activity) => Defer(() =>
        {
            // A second finish of an activity already destroyed does nothing.
            if (activity.IsDestroyed)
                return;
            var wasTop = Top == activity;
            activity.MoveTo(Activity.Started);
            BackStack.Remove(activity);
            if (wasTop)
                Top?.MoveTo(Activity.Resumed);
            activity.MoveTo(Activity.Destroyed);
        });

        private static void TakeByOtherApp(Intent intent)
        {
            var scheme = intent.Data?.Scheme;
            var app = intent.Action == Intent.ActionView && (scheme == "http" || scheme == "https") ? "browser"
                : intent.Action == Intent.ActionSend || scheme == "mailto" ? "mail"
                : intent.Action == Intent.ActionDial && scheme == "tel" ? "dialer" : null;
            if (app == null)
                throw new ActivityNotFoundException("No Activity found to handle " + intent.Action + " " + intent.Data);
            lock (OtherApps) OtherApps.Add((app, intent));
        }

        /// <summary>Runs the action now as a message of the main thread; what it asks the host for follows it.</summary>
        public static void RunOnMainThread(Action action)
        {
            var previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(Looper);
            _depth++;
            try
            {
                action();
            }
            catch
            {
                // An exception leaving the outermost message drops the starts and finishes queued
                // during it, then goes on to the caller.
                if (_depth == 1)
                    Deferred.Clear();
                throw;
            }
            finally
            {
                _depth--;
                SynchronizationContext.SetSynchronizationContext(previous);
            }
            // Deferred work runs only once the outermost message has ended, each item as its own
            // message in queue order.
            while (_depth == 0 && Deferred.Count > 0)
                RunOnMainThread(Deferred.Dequeue());
        }

        private static void Defer(Action action)
        {
            if (_depth > 0)
                Deferred.Enqueue(action);
            else
                RunOnMainThread(action);
        }

        /// <summary>
        /// Runs the main thread's queue until it is empty and no async void step of the screens is
        /// still running (an exception one of them ends with is thrown here, as it ends the app).
        /// </summary>
        public static void RunUntilIdle()
        {
            // Once 30 seconds have passed since this call began, waiting on running async steps
            // ends in a TimeoutException.
            var deadline = DateTime.UtcNow.AddSeconds(30);
            while (true)
            {
                var message = Looper.Next(deadline);
                if (message == null)
                    return;
                RunOnMainThread(message);
            }
        }

        private sealed class MainLooper : SynchronizationContext
        {
            private readonly Queue<Action> _queue = new Queue<Action>();
            private int _running;

            public override void Post(SendOrPostCallback d, object state)
            {
                lock (_queue)
                {
                    _queue.Enqueue(() => d(state));
                    Monitor.PulseAll(_queue);
                }
            }

            /// <summary>
            /// Async void methods call OperationStarted and OperationCompleted on the context they
            /// captured, so _running counts those still running and Next waits for them.
            /// </summary>
            public override void OperationStarted() => Interlocked.Increment(ref _running);

            public override void OperationCompleted()
            {
                lock (_queue)
                {
                    Interlocked.Decrement(ref _running);
                    Monitor.PulseAll(_queue);
                }
            }

            public override SynchronizationContext CreateCopy() => this;

            /// <summary>The next message, waiting while async steps run; null when idle.</summary>
            public Action Next(DateTime deadline)
            {
                lock (_queue)
                {
                    while (_queue.Count == 0)
                    {
                        if (Volatile.Read(ref _running) == 0)
                            return null;
                        var left = deadline - DateTime.UtcNow;
                        if (left <= TimeSpan.Zero)
                            throw new TimeoutException("The main thread did not become idle.");
                        Monitor.Wait(_queue, left);
                    }
                    return _queue.Dequeue();
                }
            }
        }
    }

    /// <summary>The activities of a tab host: each follows the state of the activity that holds it.</summary>
    public class LocalActivityManager
    {
        private readonly Activity _parent;
        private readonly Dictionary<string, Activity> _activities = new Dictionary<string, Activity>();

        public LocalActivityManager(Activity parent, bool singleMode) { _parent = parent; }

        public Activity GetActivity(string id) => _activities.TryGetValue(id, out var activity) ? activity : null;

        public Window StartActivity(string id, Intent intent)
        {
            var activity = ActivityHost.Create(intent, _parent);
            _activities[id] = activity;
            // A tab's activity is brought to at least Created, or to the holder's state when that
            // is further on.
            activity.MoveTo(Math.Max(_parent.State, Activity.Created));
            return activity.Window;
        }

        internal void MoveTo(int state)
        {
            foreach (var activity in _activities.Values.ToList())
                activity.MoveTo(state);
        }
    }

    /// <summary>
    /// No dialog is drawn here: each one shown is recorded with the date it opened at, and reports the
    /// date a caller queued in Picks; none queued means the user cancelled, and nothing is reported.
    /// </summary>
    public class DatePickerDialog
    {
        public static readonly List<DateTime> Shown = new List<DateTime>();
        public static readonly Queue<DateTime> Picks = new Queue<DateTime>();

        public class DateSetEventArgs : EventArgs
        {
            public DateSetEventArgs(int year, int monthOfYear, int dayOfMonth) { Date = new DateTime(year, monthOfYear + 1, dayOfMonth); }

            public DateTime Date { get; }
        }

        private readonly EventHandler<DateSetEventArgs> _callBack;
        private readonly DateTime _date;

        public DatePickerDialog(Context context, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth)
        {
            _callBack = callBack;
            _date = new DateSetEventArgs(year, monthOfYear, dayOfMonth).Date;
        }

        public void Show()
        {
            lock (Shown) Shown.Add(_date);
            bool picked;
            DateTime pick;
            lock (Picks) picked = Picks.TryDequeue(out pick);
            // When a pick is queued, the callback runs inside Show before it returns; on Android
            // the pick arrives later, after the user acts.
            if (picked)
                _callBack(this, new DateSetEventArgs(pick.Year, pick.Month - 1, pick.Day));
        }
    }

    /// <summary>
    /// No dialog is drawn here: each one shown is recorded with the time it opened at, and reports the
    /// time a caller queued in Picks; none queued means the user cancelled, and nothing is reported.
    /// </summary>
    public class TimePickerDialog
    {
        public static readonly List<(int HourOfDay, int Minute)> Shown = new List<(int HourOfDay, int Minute)>();
        public static readonly Queue<(int HourOfDay, int Minute)> Picks = new Queue<(int HourOfDay, int Minute)>();

        public class TimeSetEventArgs : EventArgs
        {
            public TimeSetEventArgs(int hourOfDay, int minute) { HourOfDay = hourOfDay; Minute = minute; }

            public int HourOfDay { get; }
            public int Minute { get; }
        }

        private readonly EventHandler<TimeSetEventArgs> _callBack;
        private readonly (int HourOfDay, int Minute) _time;

        public TimePickerDialog(Context context, EventHandler<TimeSetEventArgs> callBack, int hourOfDay, int minute, bool is24HourView)
        {
            _callBack = callBack;
            _time = (hourOfDay, minute);
        }

        public void Show()
        {
            lock (Shown) Shown.Add(_time);
            bool picked;
            (int HourOfDay, int Minute) pick;
            lock (Picks) picked = Picks.TryDequeue(out pick);
            // As with dates, the callback runs inside Show, and is24HourView is ignored.
            if (picked)
                _callBack(this, new TimeSetEventArgs(pick.HourOfDay, pick.Minute));
        }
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
            // The view and duration are ignored; the snackbar's view holds one TextView with the
            // text, which Show reads back.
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
    using Android.Content;
    using Android.Graphics.Drawables;

    /// <summary>A menu item that a toolbar shows: a tap on it raises the toolbar's MenuItemClick for it.</summary>
    public class ActionMenuItemView : Android.Views.View, Android.Views.IMenuItem
    {
        public int ItemId => Id;
    }

    public class Toolbar : Android.Views.ViewGroup
    {
        public class MenuItemClickEventArgs : EventArgs
        {
            public MenuItemClickEventArgs(Android.Views.IMenuItem item) { Item = item; }

            public Android.Views.IMenuItem Item { get; }
        }

        private readonly Context _context;
        private Android.Widget.ImageButton _navigationButton;
        private Action _navigationClick;

        public Toolbar() { }

        public Toolbar(Context context) : base(context) { _context = context; }

        public string Title { get; set; }

        public Drawable NavigationIcon { get; set; }

        public event EventHandler<MenuItemClickEventArgs> MenuItemClick;

        public class NavigationClickEventArgs : EventArgs { }

        private EventHandler<NavigationClickEventArgs> _navigationClickHandlers;

        /// <summary>Raised by a tap on the navigation button.</summary>
        public event EventHandler<NavigationClickEventArgs> NavigationClick
        {
            add
            {
                _navigationClickHandlers += value;
                SetNavigationClick(() => _navigationClickHandlers?.Invoke(this, new NavigationClickEventArgs()));
            }
            remove { _navigationClickHandlers -= value; }
        }

        /// <summary>Puts a view on the toolbar for each item of the app's menu file (menu/&lt;name&gt;.xml).</summary>
        public void InflateMenu(int resId)
        {
            // Each item element becomes a view with Id 0, since the item's android:id is not read,
            // so every ItemId is 0; Android gives each item the id from the menu file.
            foreach (var _ in new Android.Views.LayoutInflater(_context).Load("Menu", resId).Root.Elements("item"))
            {
                var item = new ActionMenuItemView();
                item.Click += (sender, e) => MenuItemClick?.Invoke(this, new MenuItemClickEventArgs(item));
                AddView(item);
            }
        }

        public void SetNavigationOnClickListener(IOnClickListener listener) => SetNavigationClick(() => listener.OnClick(_navigationButton));

        /// <summary>What a tap on the navigation button does; the button is put at the toolbar's start the first time.</summary>
        internal void SetNavigationClick(Action click)
        {
            if (_navigationButton == null)
            {
                _navigationButton = new Android.Widget.ImageButton();
                _navigationButton.Click += (sender, e) => _navigationClick();
                AddView(_navigationButton);
            }
            // The button is made only once, and each later call replaces the action of the one
            // before.
            _navigationClick = click;
        }
    }
}

namespace Android.Views.Animations
{
    using Android.Content;

    public enum RepeatMode { Reverse = 2 }

    /// <summary>Nothing is drawn here, so animations only keep their settings.</summary>
    public class Animation
    {
        public const int Infinite = -1;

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
