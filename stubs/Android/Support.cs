// Plain stand-in for the Android Support libraries (Android.Support.V4.App fragments and
// Android.Support.V7 AppCompat): committed fragment transactions create their fragments' views in
// their containers and the fragments follow their activity's lifecycle; the support action bar
// shows its title on the toolbar it was set from.
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Views;

namespace Android.Support.V4.App
{
    public class Fragment
    {
        internal int State { get; private set; } = Android.App.Activity.Initialized;

        internal int ContainerViewId { get; set; }

        public FragmentActivity Activity { get; internal set; }

        /// <summary>The fragment's view, made by OnCreateView when the fragment is created; null again once it is destroyed.</summary>
        public View View { get; internal set; }

        public Resources Resources => Activity?.Resources;

        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;

        public virtual void OnStart() { }

        public virtual void OnPause() { }

        public virtual void OnDestroy() { }

        public void StartActivity(Intent intent) => Activity.StartActivity(intent);

        /// <summary>Create: its view goes into the container with its id; then start, resume, and back down: pause, stop, destroy.</summary>
        internal void MoveTo(int target)
        {
            while (State != target && State != Android.App.Activity.Destroyed)
            {
                var container = Activity.FindViewById<ViewGroup>(ContainerViewId);
                if (State < target)
                {
                    State++;
                    if (State == Android.App.Activity.Created)
                    {
                        View = OnCreateView(Activity.LayoutInflater, container, null);
                        if (View != null)
                            container.AddView(View);
                    }
                    else if (State == Android.App.Activity.Started)
                        OnStart();
                }
                else
                {
                    if (State == Android.App.Activity.Resumed)
                        OnPause();
                    else if (State == Android.App.Activity.Created)
                    {
                        container?.RemoveView(View);
                        View = null;
                        OnDestroy();
                    }
                    State = State == Android.App.Activity.Created ? Android.App.Activity.Destroyed : State - 1;
                }
            }
        }
    }

    public class FragmentActivity : Activity
    {
        public FragmentActivity()
        {
            SupportFragmentManager = new FragmentManager(this);
        }

        public FragmentManager SupportFragmentManager { get; }

        internal override void StateChanged(int state) => SupportFragmentManager.MoveTo(state);
    }

    public class FragmentManager
    {
        private readonly FragmentActivity _activity;
        private readonly List<System.Action> _pending = new List<System.Action>();

        internal FragmentManager(FragmentActivity activity) { _activity = activity; }

        /// <summary>The fragments added by committed transactions, in the order they were added.</summary>
        public IList<Fragment> Fragments { get; } = new List<Fragment>();

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

        /// <summary>A transaction committed during a lifecycle method runs when that step is done.</summary>
        internal void Commit(List<System.Action> steps)
        {
            if (_activity.InStep)
                _pending.AddRange(steps);
            else
                steps.ForEach(step => step());
        }

        /// <summary>Runs the pending transactions, then brings every fragment to the activity's state.</summary>
        internal void MoveTo(int state)
        {
            var pending = _pending.ToList();
            _pending.Clear();
            pending.ForEach(step => step());
            foreach (var fragment in Fragments.ToList())
                fragment.MoveTo(state);
        }

        internal void Add(int containerViewId, Fragment fragment)
        {
            fragment.Activity = _activity;
            fragment.ContainerViewId = containerViewId;
            Fragments.Add(fragment);
            fragment.MoveTo(_activity.State);
        }

        internal void Remove(Fragment fragment)
        {
            fragment.MoveTo(Activity.Destroyed);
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
            _steps.Add(() => _manager.Add(containerViewId, fragment));
            return this;
        }

        public FragmentTransaction Remove(Fragment fragment)
        {
            _steps.Add(() => _manager.Remove(fragment));
            return this;
        }

        public int Commit()
        {
            _manager.Commit(_steps);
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
        private readonly Widget.Toolbar _toolbar;
        private readonly Android.App.Activity _activity;

        internal ActionBar(Widget.Toolbar toolbar, Android.App.Activity activity) { _toolbar = toolbar; _activity = activity; }

        public string Title
        {
            get { return _toolbar.Title; }
            set { _toolbar.Title = value; }
        }

        /// <summary>With up shown, a tap on the toolbar's navigation button is the activity's Home item.</summary>
        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp)
        {
            if (showHomeAsUp)
                _toolbar.SetNavigationClick(() => _activity.OnOptionsItemSelected(new Widget.ActionMenuItemView { Id = Android.Resource.Id.Home }));
        }

        public void SetDisplayShowHomeEnabled(bool showHomeEnabled) { }

        public void SetHomeAsUpIndicator(Drawable indicator) { }
    }

    public class AppCompatActivity : FragmentActivity
    {
        /// <summary>Null until a toolbar is set as the action bar (the app's themes have none).</summary>
        public ActionBar SupportActionBar { get; private set; }

        public void SetSupportActionBar(Widget.Toolbar toolbar) => SupportActionBar = toolbar == null ? null : new ActionBar(toolbar, this);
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
