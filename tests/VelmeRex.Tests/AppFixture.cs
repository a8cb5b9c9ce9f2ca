using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Acr.UserDialogs;
using Android.App;
using Android.Content;
using Android.Support.Design.Widget;
using Android.Support.V7.Widget;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.MvvmCross.Views;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.ViewModels;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VelmeRex.Tests
{
    /// <summary>
    /// Starts the program as the Launcher does (application context, the host starts the MainLauncher
    /// activity: Setup and the app start) in a HOME of its own, so every test works on one database.
    /// </summary>
    public class AppFixture
    {
        private readonly List<Activity> _created = new List<Activity>();

        public AppFixture()
        {
            Environment.SetEnvironmentVariable("HOME", Directory.CreateTempSubdirectory("velmerex").FullName);
            // No weather server unless a test starts one: a closed port on this machine, so the
            // weather lookups fail at once and nothing leaves the machine.
            Environment.SetEnvironmentVariable("VELMEREX_WEATHER_URL", "http://127.0.0.1:9");
            Application.Context = new Application();
            ActivityHost.Created += (activity, intent) => { lock (_created) _created.Add(activity); };
            Start();
        }

        /// <summary>
        /// Taps the app icon in a new task (the old screens are destroyed, as ClearTask does) and runs
        /// the main thread until it is idle. Returns the view model shown.
        /// </summary>
        public IMvxViewModel Start()
        {
            var context = Application.Context;
            ActivityHost.Start(context, new Intent(context, typeof(VelmeRex.Android.SplashScreen)).SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask));
            ActivityHost.RunUntilIdle();
            lock (_created) _created.Clear();
            return Top;
        }

        /// <summary>An empty database but for a saved team (TestData.Team), then the app started. Returns its main screen.</summary>
        public MainViewModel StartWithTeam(int halfSeconds = 2100)
        {
            EmptyDatabase();
            TestData.Team(halfSeconds: halfSeconds);
            return Assert.IsType<MainViewModel>(Start());
        }

        public IMvxViewModel Top => (ActivityHost.Top as IMvxView)?.ViewModel;

        /// <summary>The activities the host created since the last Start (its start screen not counted), oldest first.</summary>
        private List<Activity> Created { get { lock (_created) return _created.ToList(); } }

        /// <summary>The view models shown since the last Start: those the presenter gave the activities it had the host start (not tabs).</summary>
        public List<IMvxViewModel> Shown => Created.Where(a => a.Parent == null).Select(a => (a as IMvxView)?.ViewModel).ToList();

        public T Last<T>() where T : IMvxViewModel => Assert.IsType<T>(Shown.LastOrDefault());

        /// <summary>The request the last view model was shown for (the presenter puts it in the activity's intent).</summary>
        public MvxViewModelRequest LastRequest => (MvxViewModelRequest)Created.Last(a => a.Parent == null).Intent.Payload;

        /// <summary>Whether the presenter closed the view model: the activity that showed it is finished.</summary>
        public bool Closed(IMvxViewModel viewModel) => Created.Any(a => a.IsFinishing && (a as IMvxView)?.ViewModel == viewModel);

        /// <summary>Shows a view model for a match through the app's dispatcher, as the screens ask for it ("id" in the bundle).</summary>
        public T Show<T>(int id) where T : IMvxViewModel
        {
            var bundle = new MvxBundle();
            bundle.Data.Add("id", string.Empty + id);
            Mvx.Resolve<IMvxViewDispatcher>().ShowViewModel(new MvxViewModelRequest(typeof(T), bundle));
            ActivityHost.RunUntilIdle();
            return Last<T>();
        }

        /// <summary>The tab activity of the top screen with that tag ("child1" is the first tab), as its tab host started it.</summary>
        public static T Tab<T>(string tag) where T : Activity => Assert.IsType<T>(((Cirrious.MvvmCross.Droid.Views.MvxTabActivity)ActivityHost.Top).LocalActivityManager.GetActivity(tag));

        /// <summary>A tap on a view of the top screen, or of the screen given, whose click handler the screen wires in code; then the main thread runs until idle.</summary>
        public static void Tap(int id, Activity screen = null)
        {
            Assert.True((screen ?? ActivityHost.Top).FindViewById(id).PerformClick());
            ActivityHost.RunUntilIdle();
        }

        /// <summary>The views of a type that the top screen's toolbar holds.</summary>
        private static IEnumerable<T> ToolbarViews<T>()
        {
            var toolbar = ActivityHost.Top.FindViewById<Toolbar>(VelmeRex.Android.Resource.Id.toolbar);
            return Enumerable.Range(0, toolbar.ChildCount).Select(toolbar.GetChildAt).OfType<T>();
        }

        /// <summary>A tap on the first item that the top screen's menu put on its toolbar, then the main thread runs until idle.</summary>
        public static void TapToolbarItem()
        {
            Assert.True(ToolbarViews<ActionMenuItemView>().First().PerformClick());
            ActivityHost.RunUntilIdle();
        }

        /// <summary>A tap on the navigation button (back or close icon) of the top screen's toolbar, then the main thread runs until idle.</summary>
        public static void TapNavigation()
        {
            Assert.True(ToolbarViews<global::Android.Widget.ImageButton>().Single().PerformClick());
            ActivityHost.RunUntilIdle();
        }

        /// <summary>The back key on the top screen, then the main thread runs until idle.</summary>
        public static void Back()
        {
            ActivityHost.Top.OnBackPressed();
            ActivityHost.RunUntilIdle();
        }

        /// <summary>Does on the main thread what a tap or a binding does, then runs the main thread until it is idle.</summary>
        public static void OnMainThread(Action action)
        {
            ActivityHost.RunOnMainThread(action);
            ActivityHost.RunUntilIdle();
        }

        /// <summary>Waits for an async void step that goes on on another thread or awaits a real delay.</summary>
        public static void WaitFor(Func<bool> done)
        {
            var watch = System.Diagnostics.Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(10), "timed out");
                Thread.Sleep(20);
            }
        }

        public static void EmptyDatabase()
        {
            DatabaseHelper.Instance.InitTables();
            foreach (var table in new[] { "Match", "Player", "LinedUpPlayer", "MatchPlayer", "Opponent", "Team", "Note", "MatchEvent" })
                DatabaseHelper.Instance.Connection.Execute("DELETE FROM " + table);
            RecordingUserDialogs.Shown.Clear();
            RecordingUserDialogs.Answers.Clear();
            lock (Snackbar.Shown) Snackbar.Shown.Clear();
        }
    }

    [CollectionDefinition("App")]
    public class AppCollection : ICollectionFixture<AppFixture> { }
}
