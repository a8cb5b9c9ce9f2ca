using System;
using System.IO;
using System.Linq;
using Acr.UserDialogs;
using Android.App;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.MvvmCross.Views;
using VelmeRex.Core.Infrastructure;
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
        public AppFixture()
        {
            Environment.SetEnvironmentVariable("HOME", Directory.CreateTempSubdirectory("velmerex").FullName);
            // No weather server unless a test starts one: a closed port on this machine, so the
            // weather lookups fail at once and nothing leaves the machine.
            Environment.SetEnvironmentVariable("VELMEREX_WEATHER_URL", "http://127.0.0.1:9");
            Application.Context = new Application();
            Start();
        }

        /// <summary>Taps the app icon: a new MainLauncher activity and its create step. Returns the view model shown.</summary>
        public IMvxViewModel Start()
        {
            ActivityHost.BackStack.Clear();
            new VelmeRex.Android.SplashScreen().PerformCreate(null);
            return Top;
        }

        public IMvxViewModel Top => (ActivityHost.Top as IMvxView)?.ViewModel;

        public static void EmptyDatabase()
        {
            DatabaseHelper.Instance.InitTables();
            foreach (var table in new[] { "Match", "Player", "LinedUpPlayer", "MatchPlayer", "Opponent", "Team", "Note", "MatchEvent" })
                DatabaseHelper.Instance.Connection.Execute("DELETE FROM " + table);
            RecordingUserDialogs.Shown.Clear();
            RecordingUserDialogs.Answers.Clear();
        }
    }

    [CollectionDefinition("App")]
    public class AppCollection : ICollectionFixture<AppFixture> { }
}
