/*
 * Checks where the app starts. With an empty database, whose file the test expects under the HOME
 * directory, the first step of the first-run wizard opens. Once a team row is saved, a new start
 * opens the main screen and loads the team's temperature unit into the session.
 */
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Models;
using VelmeRex.Core.ViewModels;
using VelmeRex.Core.ViewModels.FirstRun;
using Xunit;

namespace VelmeRex.Tests
{
    [Collection("App")]
    public class StartTests
    {
        private readonly AppFixture _app;

        public StartTests(AppFixture app) { _app = app; }

        [Fact]
        public void EmptyDatabaseStartsTheFirstRunWizardAndASavedTeamStartsTheMainScreen()
        {
            AppFixture.EmptyDatabase();
            Assert.StartsWith(System.Environment.GetEnvironmentVariable("HOME") + "/", System.IO.Path.GetFullPath(DatabaseHelper.Instance.Connection.DatabasePath));
            Assert.IsType<FirstRunStep1ViewModel>(_app.Start());
            Assert.IsType<VelmeRex.Android.Views.FirstRun.FirstRunStep1View>(global::Android.App.ActivityHost.Top);

            DatabaseHelper.Instance.Connection.Insert(new Team { Name = "Hurricanes", NrOfPlayers = 11, DefaultHalfDurationInSeconds = 2100, TemperatureUnit = TemperatureUnit.Fahrenheit });
            Assert.IsType<MainViewModel>(_app.Start());
            Assert.Equal(TemperatureUnit.Fahrenheit, Session.Instance.TemperatureUnit);
        }
    }
}
