using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Acr.UserDialogs;
using Android.App;
using Android.Support.Design.Widget;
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
    /// Starts the program as the Launcher does (application context, the MainLauncher activity's
    /// create step: Setup and the app start) in a HOME of its own, so every test works on one database.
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

        /// <summary>Taps the app icon: a new MainLauncher activity and its create step. Returns the view model shown.</summary>
        public IMvxViewModel Start()
        {
            ActivityHost.BackStack.Clear();
            new VelmeRex.Android.SplashScreen().PerformCreate(null);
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

        /// <summary>The view models shown since the last Start: those the presenter gave the activities it had the host create.</summary>
        public List<IMvxViewModel> Shown => Created.Select(a => (a as IMvxView)?.ViewModel).ToList();

        public T Last<T>() where T : IMvxViewModel => Assert.IsType<T>(Shown.LastOrDefault());

        /// <summary>The request the last view model was shown for (the presenter puts it in the activity's intent).</summary>
        public MvxViewModelRequest LastRequest => (MvxViewModelRequest)Created.Last().Intent.Payload;

        /// <summary>Whether the presenter closed the view model: the activity that showed it is finished.</summary>
        public bool Closed(IMvxViewModel viewModel) => Created.Any(a => a.IsFinishing && (a as IMvxView)?.ViewModel == viewModel);

        /// <summary>Shows a view model for a match through the app's dispatcher, as the screens ask for it ("id" in the bundle).</summary>
        public T Show<T>(int id) where T : IMvxViewModel
        {
            var bundle = new MvxBundle();
            bundle.Data.Add("id", string.Empty + id);
            Mvx.Resolve<IMvxViewDispatcher>().ShowViewModel(new MvxViewModelRequest(typeof(T), bundle));
            return Last<T>();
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
