// Stand-in for MvvmCross 3's Android layer (Cirrious.MvvmCross.Droid, Droid.Fragging, Binding.Droid,
// CrossCore.Droid): the setup sequence, the splash screen that runs it, the presenter that finds a
// view for a view model and loads it, the activity and fragment base classes (tab activities start
// their tabs through their LocalActivityManager), the activity event source contract, and binding
// contexts that keep their data context. Binding inflation builds the layout's views; MvxBind is
// not evaluated (no binding engine). Also the few CrossCore members only the Android part names
// (event args and their Raise, the property injector).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Droid.Platform;
using Cirrious.CrossCore.IoC;
using Cirrious.CrossCore.Platform;
using Cirrious.CrossCore.Plugins;
using Cirrious.MvvmCross.Droid.Views;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.MvvmCross.Views;

namespace Cirrious.CrossCore.Core
{
    public class MvxValueEventArgs<T> : EventArgs
    {
        public MvxValueEventArgs(T value) { Value = value; }

        public T Value { get; }
    }

    public static class MvxDelegateExtensionMethods
    {
        public static void Raise(this EventHandler eventHandler, object sender) => eventHandler?.Invoke(sender, EventArgs.Empty);

        public static void Raise<T>(this EventHandler<MvxValueEventArgs<T>> eventHandler, object sender, T value)
            => eventHandler?.Invoke(sender, new MvxValueEventArgs<T>(value));
    }
}

namespace Cirrious.CrossCore.IoC
{
    public class MvxPropertyInjector { }
}

namespace Cirrious.CrossCore.Droid.Platform
{
    public interface IMvxAndroidCurrentTopActivity
    {
        Activity Activity { get; }
    }
}

namespace Cirrious.CrossCore.Droid.Views
{
    using Cirrious.CrossCore.Core;

    /// <summary>The activity lifecycle events that MvvmCross listens to.</summary>
    public interface IMvxEventSourceActivity
    {
        event EventHandler<MvxValueEventArgs<Bundle>> CreateWillBeCalled;
        event EventHandler<MvxValueEventArgs<Bundle>> CreateCalled;
        event EventHandler StartCalled;
        event EventHandler RestartCalled;
        event EventHandler ResumeCalled;
        event EventHandler PauseCalled;
        event EventHandler StopCalled;
        event EventHandler DestroyCalled;
    }
}

namespace Cirrious.MvvmCross.Binding.BindingContext
{
    public interface IMvxBindingContext
    {
        object DataContext { get; set; }
    }

    public interface IMvxBindingContextOwner
    {
        IMvxBindingContext BindingContext { get; set; }
    }

    /// <summary>Keeps the data context; there are no inflated views to bind here.</summary>
    public class MvxBindingContext : IMvxBindingContext
    {
        public object DataContext { get; set; }
    }
}

namespace Cirrious.MvvmCross.Binding.Droid.Views
{
    public interface IMvxLayoutInflater
    {
        LayoutInflater LayoutInflater { get; }
    }

    public class MvxListView : ListView
    {
        public ICommand ItemClick { get; set; }
    }

    public class MvxSpinner : Spinner { }

    public class MvxLinearLayout : LinearLayout { }

    public class MvxGridView : AbsListView { }
}

namespace Cirrious.MvvmCross.Binding.Droid.BindingContext
{
    using Cirrious.MvvmCross.Binding.BindingContext;
    using Cirrious.MvvmCross.Binding.Droid.Views;

    public class MvxAndroidBindingContext : MvxBindingContext
    {
        public MvxAndroidBindingContext(Context droidContext, IMvxLayoutInflater layoutInflater) { }
    }

    public static class MvxBindingContextOwnerExtensions
    {
        /// <summary>Inflates the layout with the owner's context (a fragment's is its activity); the bindings are not applied.</summary>
        public static View BindingInflate(this IMvxBindingContextOwner owner, int resourceId, ViewGroup viewGroup)
            => new LayoutInflater(owner is Fragment fragment ? fragment.Activity : (Context)owner).Inflate(resourceId, viewGroup);
    }
}

namespace Cirrious.MvvmCross.Droid.Platform
{
    public abstract class MvxAndroidSetup
    {
        protected MvxAndroidSetup(Context applicationContext)
        {
            ApplicationContext = applicationContext;
        }

        protected Context ApplicationContext { get; }

        protected abstract IMvxApplication CreateApp();

        protected virtual IMvxTrace CreateDebugTrace() => null;

        protected virtual IMvxAndroidViewPresenter CreateViewPresenter() => new MvxAndroidViewPresenter();

        protected virtual void InitializeIoC()
        {
            MvxSimpleIoCContainer.Initialize();
        }

        /// <summary>The views are looked for in the assembly that holds the app's Setup.</summary>
        protected virtual Assembly[] GetViewAssemblies() => new[] { GetType().Assembly };

        /// <summary>The start sequence: IoC, trace, plugin bootstraps, app, presenter and dispatcher.</summary>
        public void Initialize()
        {
            InitializeIoC();
            var trace = CreateDebugTrace();
            if (trace != null)
                Mvx.RegisterSingleton<IMvxTrace>(trace);
            Mvx.RegisterSingleton<IMvxAndroidCurrentTopActivity>(new CurrentTopActivity());
            foreach (var bootstrap in GetType().Assembly.GetTypes().Where(t => typeof(IMvxBootstrapAction).IsAssignableFrom(t) && !t.IsAbstract))
                ((IMvxBootstrapAction)Activator.CreateInstance(bootstrap)).Run();
            var app = CreateApp();
            Mvx.RegisterSingleton(app);
            app.Initialize();
            var presenter = CreateViewPresenter();
            presenter.ViewAssemblies = GetViewAssemblies();
            Mvx.RegisterSingleton(presenter);
            Mvx.RegisterSingleton<IMvxViewDispatcher>(new Dispatcher(presenter));
        }

        private class CurrentTopActivity : IMvxAndroidCurrentTopActivity
        {
            public Activity Activity => ActivityHost.Top;
        }

        /// <summary>Main-thread work runs at once: there is one thread here.</summary>
        private class Dispatcher : IMvxViewDispatcher
        {
            private readonly IMvxAndroidViewPresenter _presenter;

            public Dispatcher(IMvxAndroidViewPresenter presenter) { _presenter = presenter; }

            public bool RequestMainThreadAction(Action action)
            {
                action();
                return true;
            }

            public bool ShowViewModel(MvxViewModelRequest request) => RequestMainThreadAction(() => _presenter.Show(request));

            public bool ChangePresentation(MvxPresentationHint hint) => RequestMainThreadAction(() => _presenter.ChangePresentation(hint));
        }
    }
}

namespace Cirrious.MvvmCross.Droid.Views
{
    public interface IMvxAndroidView : IMvxView { }

    public interface IMvxStartActivityForResult
    {
        void MvxInternalStartActivityForResult(Intent intent, int requestCode);
    }

    public interface IMvxAndroidViewPresenter
    {
        Assembly[] ViewAssemblies { get; set; }
        void Show(MvxViewModelRequest request);
        void ChangePresentation(MvxPresentationHint hint);
    }

    public class MvxAndroidViewPresenter : IMvxAndroidViewPresenter
    {
        public Assembly[] ViewAssemblies { get; set; }

        public virtual void Show(MvxViewModelRequest request) => Show(CreateIntentForRequest(request));

        public virtual void ChangePresentation(MvxPresentationHint hint)
        {
            if (hint is MvxClosePresentationHint close)
                Close(close.ViewModelToClose);
        }

        public virtual void Close(IMvxViewModel viewModel)
        {
            var activity = ActivityHost.BackStack.LastOrDefault(a => (a as IMvxView)?.ViewModel == viewModel);
            activity?.Finish();
        }

        protected void Show(Intent intent) => ActivityHost.Start(Application.Context, intent);

        protected Intent CreateIntentForRequest(MvxViewModelRequest request)
            => new Intent(Application.Context, FindViewType(request.ViewModelType)) { Payload = request };

        /// <summary>
        /// A view whose ViewModel property has the view model's type, else the view named like the
        /// view model without its "Model" ending.
        /// </summary>
        public Type FindViewType(Type viewModelType)
        {
            var views = (ViewAssemblies ?? new Assembly[0]).SelectMany(a => a.GetTypes())
                .Where(t => typeof(Activity).IsAssignableFrom(t) && typeof(IMvxView).IsAssignableFrom(t) && !t.IsAbstract).ToList();
            var typed = views.FirstOrDefault(t => t.GetProperty("ViewModel", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)?.PropertyType == viewModelType);
            var named = views.FirstOrDefault(t => t.Name + "Model" == viewModelType.Name);
            return typed ?? named ?? throw new KeyNotFoundException("View Type not found for " + viewModelType);
        }

        static MvxAndroidViewPresenter()
        {
            // The activity a presenter's intent starts gets its view model from the request.
            ActivityHost.Created += AttachViewModel;
        }

        internal static void AttachViewModel(Activity activity, Intent intent)
        {
            if (intent?.Payload is MvxViewModelRequest request && activity is IMvxView view)
                view.ViewModel = new MvxViewModelLoader().LoadViewModel(request);
            else if (intent?.Payload is IMvxViewModel viewModel && activity is IMvxView owner)
                owner.ViewModel = viewModel;
        }
    }

    public static class MvxActivityViewExtensions
    {
        /// <summary>
        /// Listens to an event source activity: at its create step a view that has no view model
        /// yet gets the one its intent asks for.
        /// </summary>
        public static void AddEventListeners(this IMvxAndroidView view)
        {
            if (view is Cirrious.CrossCore.Droid.Views.IMvxEventSourceActivity eventSource)
                eventSource.CreateWillBeCalled += (sender, args) =>
                {
                    if (view.ViewModel == null)
                        MvxAndroidViewPresenter.AttachViewModel((Activity)view, ((Activity)view).Intent);
                };
        }
    }

    public class MvxActivity : Activity, IMvxAndroidView
    {
        public IMvxViewModel ViewModel { get; set; }
    }

    /// <summary>A tab activity: its layout's tab host starts each tab's activity, and the tabs follow its lifecycle.</summary>
    public class MvxTabActivity : MvxActivity
    {
        public MvxTabActivity()
        {
            LocalActivityManager = new LocalActivityManager(this, true);
        }

        public TabHost TabHost => FindViewById<TabHost>(global::Android.Resource.Id.Tabhost);

        public LocalActivityManager LocalActivityManager { get; }

        public override void OnContentChanged() => TabHost?.Setup(LocalActivityManager);

        internal override void StateChanged(int state) => LocalActivityManager.MoveTo(state);

        /// <summary>An intent for a tab whose view model is already made.</summary>
        protected Intent CreateIntentFor(IMvxViewModel viewModel)
            => new Intent(this, ((MvxAndroidViewPresenter)Mvx.Resolve<IMvxAndroidViewPresenter>()).FindViewType(viewModel.GetType())) { Payload = viewModel };
    }

    /// <summary>The MainLauncher activity: its create step runs the app's Setup, then the app start.</summary>
    public class MvxSplashScreenActivity : MvxActivity
    {
        public MvxSplashScreenActivity(int resourceId)
        {
            ResourceId = resourceId;
        }

        public int ResourceId { get; }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            var setupType = GetType().Assembly.GetTypes().First(t => t.Name == "Setup" && typeof(Platform.MvxAndroidSetup).IsAssignableFrom(t));
            ((Platform.MvxAndroidSetup)Activator.CreateInstance(setupType, ApplicationContext)).Initialize();
            Mvx.Resolve<IMvxAppStart>().Start();
        }
    }
}

namespace Cirrious.MvvmCross.Droid.Fragging
{
    public class MvxFragmentActivity : FragmentActivity, IMvxAndroidView
    {
        public IMvxViewModel ViewModel { get; set; }
    }
}

namespace Cirrious.MvvmCross.Droid.Fragging.Fragments
{
    using Cirrious.MvvmCross.Binding.BindingContext;

    public class MvxFragment : Fragment, IMvxBindingContextOwner
    {
        public IMvxBindingContext BindingContext { get; set; } = new MvxBindingContext();

        public object DataContext
        {
            get { return BindingContext.DataContext; }
            set { BindingContext.DataContext = value; }
        }

        public IMvxViewModel ViewModel
        {
            get { return DataContext as IMvxViewModel; }
            set { DataContext = value; }
        }
    }
}
