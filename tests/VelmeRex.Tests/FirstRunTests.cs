using System.Globalization;
using System.Linq;
using Acr.UserDialogs;
using Android.App;
using Android.Gms.Analytics;
using Cirrious.CrossCore;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Models;
using VelmeRex.Core.Services.TextService;
using VelmeRex.Core.ViewModels;
using VelmeRex.Core.ViewModels.FirstRun;
using Xunit;

namespace VelmeRex.Tests
{
    [Collection("App")]
    public class FirstRunTests
    {
        private readonly AppFixture _app;

        public FirstRunTests(AppFixture app) { _app = app; }

        [Fact]
        public void WizardSavesTheTeamAndShowsTheMainScreen()
        {
            var culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            try
            {
                StartWizard();
                ((FirstRunStep1ViewModel)_app.Top).GoToNextStepCommand.Execute(null);

                var step2 = _app.Last<FirstRunStep2ViewModel>();
                step2.TeamName = "Tigers";
                step2.TeamCity = "Utrecht";
                step2.TeamCountry = "Netherlands";
                step2.GoToNextStepCommand.Execute(null);

                var step3 = _app.Last<FirstRunStep3ViewModel>();
                RecordingUserDialogs.Answers.Enqueue(step3.NrOfPlayersOptions[1]);
                step3.PresentOptionsDialog();
                step3.GoToNextStepCommand.Execute(null);

                var step4 = _app.Last<FirstRunStep4ViewModel>();
                RecordingUserDialogs.Answers.Enqueue(step4.HalfDurationOptions[2]);
                step4.PresentOptionsDialog();
                step4.GoToNextStepCommand.Execute(null);

                var team = Assert.Single(DatabaseHelper.Instance.Connection.Table<Team>().ToList());
                Assert.Equal(("Tigers", "Utrecht", "Netherlands", 9, 35 * 60, TemperatureUnit.Fahrenheit),
                    (team.Name, team.City, team.Country, team.NrOfPlayers, team.DefaultHalfDurationInSeconds, team.TemperatureUnit));
                Assert.Contains(Tracker.Hits, h => h["&t"] == "event" && h["&ea"] == "FirstRunComplete");
                Assert.IsType<MainViewModel>(_app.Top);
                Assert.Single(ActivityHost.BackStack);
                Assert.Equal("Tigers", Session.Instance.TeamName);
                Assert.Equal(TemperatureUnit.Fahrenheit, Session.Instance.TemperatureUnit);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void AnEmptyTeamNameShowsTheErrorAndStaysOnStep2()
        {
            StartWizard();
            ((FirstRunStep1ViewModel)_app.Top).GoToNextStepCommand.Execute(null);
            var step2 = _app.Last<FirstRunStep2ViewModel>();
            step2.TeamCity = "Utrecht";

            step2.GoToNextStepCommand.Execute(null);

            var alert = Assert.IsType<RecordingUserDialogs.AlertRecord>(Assert.Single(RecordingUserDialogs.Shown));
            Assert.Equal(Mvx.Resolve<ITextService>().GetLocalizedText("FirstRunStep2Error"), alert.Message);
            Assert.Same(step2, _app.Shown.Last());
            Assert.Null(Session.Instance.InitialSetupContainer.CityName);
        }

        [Fact]
        public void UntouchedChoicesSaveElevenPlayersAndTheLongestHalf()
        {
            StartWizard();
            ((FirstRunStep1ViewModel)_app.Top).GoToNextStepCommand.Execute(null);
            var step2 = _app.Last<FirstRunStep2ViewModel>();
            step2.TeamName = "Tigers";
            step2.GoToNextStepCommand.Execute(null);
            var step3 = _app.Last<FirstRunStep3ViewModel>();
            Assert.Equal(step3.NrOfPlayersOptions[0], step3.SelectedNumberOfPlayersText);
            step3.GoToNextStepCommand.Execute(null);
            var step4 = _app.Last<FirstRunStep4ViewModel>();
            Assert.Equal(step4.HalfDurationOptions[0], step4.SelectedDurationText);

            step4.GoToNextStepCommand.Execute(null);

            var team = Assert.Single(DatabaseHelper.Instance.Connection.Table<Team>().ToList());
            Assert.Equal((11, 45 * 60), (team.NrOfPlayers, team.DefaultHalfDurationInSeconds));
        }

        /// <summary>An empty database and a session as a new process has it; starts the app.</summary>
        private void StartWizard()
        {
            AppFixture.EmptyDatabase();
            lock (Tracker.Hits) Tracker.Hits.Clear();
            var setup = Session.Instance.InitialSetupContainer;
            setup.TeamName = setup.CityName = setup.CountryName = null;
            setup.NrOfPlayers = setup.HalfDuration = 0;
            Session.Instance.TeamName = null;
            Session.Instance.TemperatureUnit = TemperatureUnit.Celcius;

            Assert.IsType<FirstRunStep1ViewModel>(_app.Start());
        }
    }
}
