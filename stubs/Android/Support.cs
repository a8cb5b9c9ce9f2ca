// Plain stand-in for the Android Support libraries (Android.Support.V4.App fragments and
// Android.Support.V7 AppCompat): fragment transactions only keep the list of added fragments (no
// fragment view is created, as there is no layout engine), and the support action bar only keeps
// what is set on it.
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Views;

namespace Android.Support.V4.App
{
    public class Fragment
    {
        public FragmentActivity Activity { get; internal set; }

        /// <summary>The fragment's view; no view is created here.</summary>
        public View View { get; internal set; }

        public Resources Resources => Activity?.Resources;

        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;

        public virtual void OnStart() { }

        public virtual void OnPause() { }

        public virtual void OnDestroy() { }

        public void StartActivity(Intent intent) => Activity.StartActivity(intent);
    }

    public class FragmentActivity : Activity
    {
        public FragmentActivity()
        {
            SupportFragmentManager = new FragmentManager(this);
        }

        public FragmentManager SupportFragmentManager { get; }
    }

    public class FragmentManager
    {
        private readonly FragmentActivity _activity;

        internal FragmentManager(FragmentActivity activity) { _activity = activity; }

        /// <summary>The fragments added by committed transactions, in the order they were added.</summary>
        public IList<Fragment> Fragments { get; } = new List<Fragment>();

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

        internal void Add(Fragment fragment)
        {
            fragment.Activity = _activity;
            Fragments.Add(fragment);
        }

        internal void Remove(Fragment fragment)
        {
            Fragments.Remove(fragment);
            fragment.Activity = null;
        }
    }

    public class FragmentTransaction
    {
        private readonly FragmentManager _manager;
        private readonly List<System.Action> _steps = new List<System.Action>();

        internal FragmentTransaction(FragmentManager manager) { _manager = manager; }

        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag)
        {
            _steps.Add(() => _manager.Add(fragment));
            return this;
        }

        public FragmentTransaction Remove(Fragment fragment)
        {
            _steps.Add(() => _manager.Remove(fragment));
            return this;
        }

        public int Commit()
        {
            _steps.ForEach(step => step());
            return 0;
        }

        public int CommitAllowingStateLoss() => Commit();
    }
}

namespace Android.Support.V7.App
{
    using Android.Graphics.Drawables;
    using Android.Support.V4.App;

    public class ActionBar
    {
        public string Title { get; set; }

        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) { }

        public void SetDisplayShowHomeEnabled(bool showHomeEnabled) { }

        public void SetHomeAsUpIndicator(Drawable indicator) { }
    }

    public class AppCompatActivity : FragmentActivity
    {
        /// <summary>Null until a toolbar is set as the action bar (the app's themes have none).</summary>
        public ActionBar SupportActionBar { get; private set; }

        public void SetSupportActionBar(Widget.Toolbar toolbar) => SupportActionBar = toolbar == null ? null : new ActionBar();
    }
}

namespace Android.Support.V7.Widget
{
    using Android.Widget;

    public class CardView : FrameLayout
    {
        public float CardElevation { get; set; }
    }
}
