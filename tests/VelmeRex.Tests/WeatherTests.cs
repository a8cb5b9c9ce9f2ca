/*
 * Checks weather on the match screen, the dashboard widget, the live input and the played match
 * against a local weather stub. The Server fixture starts the stub once per class and publishes
 * its address through an environment variable, then restores the old value on disposal. Each test
 * calls Plan to empty the database and create a fresh team, opponent and match. The expected text
 * is not hard-coded: Forecast and Current fetch the stub's own XML or JSON response, and Shown
 * converts it the way the app should display it. Tests compare the screen with that result, so
 * they follow whatever data the stub returns.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using System.Xml.Linq;
using Android.App;
using Android.Views;
using Android.Widget;
using Cirrious.CrossCore;
using Microsoft.AspNetCore.Builder;
using VelmeRex.Android.Views.Matches.PlayMatch;
using VelmeRex.Core.Converters;
using VelmeRex.Core.Models;
using VelmeRex.Core.Services.MatchPlayService;
using VelmeRex.Core.ViewModels;
using VelmeRex.Core.ViewModels.Dashboard.Widgets;
using VelmeRex.Core.ViewModels.Matches.PlayedMatch;
using VelmeRex.Core.ViewModels.Matches.PlayMatch;
using VelmeRex.Core.ViewModels.Matches.PlayMatch.Match;
using Xunit;
using Droid = VelmeRex.Android;

namespace VelmeRex.Tests
{
    [Collection("App")]
    public class WeatherTests : IClassFixture<WeatherTests.Server>
    {
        /// <summary>Runs stubs/WeatherServer on a free loopback port and points VELMEREX_WEATHER_URL at it.</summary>
        public class Server : IDisposable
        {
            /// <summary>
            /// Port 0 lets the system pick a free port, and the real address is read from Urls once
            /// the app has started.
            /// </summary>
            private readonly WebApplication _app = global::WeatherServer.Create(new[] { "--urls", "http://127.0.0.1:0" });
            /// <summary>
            /// Saved so Dispose can put the variable back as it was, including unset.
            /// </summary>
            private readonly string _before = Environment.GetEnvironmentVariable("VELMEREX_WEATHER_URL");

            public Server()
            {
                // A constructor cannot await, so start-up is waited on synchronously before the
                // address is published.
                _app.StartAsync().Wait();
                Environment.SetEnvironmentVariable("VELMEREX_WEATHER_URL", _app.Urls.First());
            }

            public void Dispose()
            {
                Environment.SetEnvironmentVariable("VELMEREX_WEATHER_URL", _before);
                _app.StopAsync().Wait();
                _app.DisposeAsync().AsTask().Wait();
            }
        }

        /// <summary>
        /// Keys are the first two characters of an icon code, so "10d" and "10n" both read "rain".
        /// </summary>
        private static readonly Dictionary<string, string> Texts = new Dictionary<string, string>
        {
            ["01"] = "clear sky", ["02"] = "a few clouds", ["03"] = "scattered clouds", ["04"] = "broken clouds",
            ["09"] = "showers", ["10"] = "rain", ["11"] = "thunderstorm", ["50"] = "mist",
        };

        private readonly AppFixture _app;

        public WeatherTests(AppFixture app) { _app = app; }

        [Fact]
        public async Task MatchScreenShowsTheMatchDayForecastAndKickOffLogsTheCurrentWeatherForThePlayedMatch()
        {
            // This is a home match three days ahead at 14:30, so the forecast is expected for the
            // team's own city.
            var match = Plan("Utrecht", "NL", "Antwerpen", "BE", DateTime.Today.AddDays(3).AddHours(14.5), home: true);

            _app.Show<MatchActionViewModel>(match.Id);
            // The forecast is the stub's entry for the calendar day of the scheduled time.
            Assert.Equal(Shown(await Forecast("Utrecht,NL", match.Scheduled)), WeatherInfo());

            var play = _app.Show<PlayMatchViewModel>(match.Id);
            KickOff();
            // Kick-off logs exactly one weather event.
            Assert.Single(play.PlayMatchInputViewModel.MatchEvents, e => e.Type == MatchEventType.Weather);
            // The log as the live input saves it when the match ends.
            Mvx.Resolve<IMatchPlayService>().SaveMatchEvents(match, play.PlayMatchInputViewModel.MatchEvents);

            // The played match shows the current weather taken at kick-off, not the forecast.
            var played = _app.Show<PlayedMatchViewModel>(match.Id);
            Assert.Equal(Shown(await Current("Utrecht,NL")),
                played.PlayedMatchEventsViewModel.MatchEvents.Single(e => e.Type == MatchEventType.Weather).Description);
        }

        [Fact]
        public void TemperatureIsShownInTheTeamsUnitFromKelvin()
        {
            Plan(null, null, null, null, DateTime.Today.AddDays(1), home: true, unit: TemperatureUnit.Celcius);
            // 288.45 minus 273.15 gives 15.3, which rounds to 15. "268,15" with a comma still
            // comes out as -5, so a comma is read as the decimal separator too.
            Assert.Equal("Weather: rain 15°", MatchEventConverter.Instance.FormattedWeather("5", "288.45"));
            Assert.Equal("Weather: rain -5°", MatchEventConverter.Instance.FormattedWeather("5", "268,15"));

            // Fahrenheit from the exact Celsius value: 15.3 °C is 59.54 °F, so 60 (not 59 from 15).
            Plan(null, null, null, null, DateTime.Today.AddDays(1), home: true, unit: TemperatureUnit.Fahrenheit);
            Assert.Equal("Weather: rain 60°", MatchEventConverter.Instance.FormattedWeather("5", "288.45"));
        }

        [Fact]
        public async Task MatchScreenAndWidgetShowTheForecastOfTheMatchDayAtTheOpponentsPlaceForAnAwayMatch()
        {
            // Just past midnight the day after tomorrow: under two whole days away, still day 2.
            var match = Plan("Utrecht", "NL", "Antwerpen", "Belgium", DateTime.Today.AddDays(2).AddSeconds(1), home: false);
            // The opponent's country is stored as "Belgium", while the expected value comes from
            // the stub queried with "BE". The stored name must therefore lead to the same
            // forecast.
            var expected = Shown(await Forecast("Antwerpen,BE", match.Scheduled));

            _app.Show<MatchActionViewModel>(match.Id);
            Assert.Equal(expected, WeatherInfo());

            // Going back reaches the main screen, whose dashboard holds the widget.
            AppFixture.Back();
            var widget = NextMatchWidget();
            Assert.Equal(match.Id, widget.NextMatch.Id);
            // The Kelvin value is written with the invariant culture so that the converter parses
            // it back unchanged.
            Assert.Equal(expected, MatchEventConverter.Instance.FormattedWeather(((int)widget.Weather.Type).ToString(), widget.Weather.TempKelvin.ToString(CultureInfo.InvariantCulture)));
        }

        [Fact]
        public void AnUnknownCityShowsNoWeatherAndKickOffGoesOnWithoutIt()
        {
            // The test expects no weather for this city and country.
            var match = Plan("Utrecht", "NL", "Atlantis", "XX", DateTime.Today.AddDays(1).AddHours(15), home: false);

            var action = _app.Show<MatchActionViewModel>(match.Id);
            Assert.Null(action.Weather);
            Assert.Null(WeatherInfo());

            AppFixture.Back();
            var widget = NextMatchWidget();
            Assert.Equal(match.Id, widget.NextMatch.Id);
            Assert.Null(widget.Weather);
            // The widget still counts as loaded when no weather arrives.
            Assert.True(widget.IsLoaded);

            var play = _app.Show<PlayMatchViewModel>(match.Id);
            KickOff();
            // Kick-off reaches the first half and logs no weather event.
            Assert.Equal(MatchStatus.FirstHalf, play.PlayMatchInputViewModel.Status);
            Assert.DoesNotContain(play.PlayMatchInputViewModel.MatchEvents, e => e.Type == MatchEventType.Weather);
        }

        /// <summary>A team (its unit restored by starting the app) and one planned match against an opponent.</summary>
        private Match Plan(string teamCity, string teamCountry, string opponentCity, string opponentCountry, DateTime scheduled, bool home, TemperatureUnit unit = TemperatureUnit.Celcius)
        {
            // The database is emptied first, so this match is the only one and the widget must
            // pick it as the next match.
            AppFixture.EmptyDatabase();
            TestData.Team(city: teamCity, country: teamCountry, unit: unit);
            // Start runs after the team insert, so the app reads the new team.
            _app.Start();
            return TestData.Match(TestData.Opponent("Rovers", "H1", opponentCity, opponentCountry), home, MatchType.Competition, MatchStatus.Planned, scheduled);
        }

        /// <summary>The text of the match screen's weather line, or null while the line is hidden.</summary>
        private static string WeatherInfo()
        {
            var screen = Assert.IsType<MatchActionView>(ActivityHost.Top);
            // A hidden weather layout counts as no weather at all, whatever its text view still
            // holds.
            return screen.FindViewById(Droid.Resource.Id.MatchActionView_WeatherLayout).Visibility == ViewStates.Visible
                ? screen.FindViewById<TextView>(Droid.Resource.Id.MatchActionView_WeatherInfo).Text
                : null;
        }

        /// <summary>Taps the live input's clock, which kicks off the first half.</summary>
        private static void KickOff()
        {
            AppFixture.Tab<PlayMatchInputView>("child1").FindViewById(Droid.Resource.Id.timeBoxIcon).PerformClick();
            // Lets the click's queued work finish before the caller asserts on the result.
            ActivityHost.RunUntilIdle();
        }

        /// <summary>
        /// The next-match widget is expected as the first dashboard widget.
        /// </summary>
        private NextMatchWidgetViewModel NextMatchWidget() => Assert.IsType<NextMatchWidgetViewModel>(Assert.IsType<MainViewModel>(_app.Top).DashboardViewModel.Widgets[0]);

        /// <summary>What the text reads for an icon code and a Kelvin text in Celsius (the app parses it as a float).</summary>
        private static string Shown((string Icon, string Kelvin) weather) =>
            "Weather: " + Texts[weather.Icon.Substring(0, 2)] + " " + Math.Round(float.Parse(weather.Kelvin, CultureInfo.InvariantCulture) - 273.15) + "°";

        private static string Url(string path) => Environment.GetEnvironmentVariable("VELMEREX_WEATHER_URL") + path;

        private static async Task<(string Icon, string Kelvin)> Forecast(string q, DateTime day)
        {
            // Fourteen days are requested, and Single throws if the match day is missing or
            // appears twice.
            var xml = XDocument.Parse(await new HttpClient().GetStringAsync(Url("/forecast/daily?mode=xml&cnt=14&q=" + q)));
            var time = xml.Descendants("time").Single(t => (string)t.Attribute("day") == day.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            return ((string)time.Element("symbol").Attribute("var"), (string)time.Element("temperature").Attribute("day"));
        }

        private static async Task<(string Icon, string Kelvin)> Current(string q)
        {
            var json = JsonDocument.Parse(await new HttpClient().GetStringAsync(Url("/weather?q=" + q))).RootElement;
            // GetRawText keeps the temperature exactly as the stub wrote it, so Shown parses the
            // same digits the app receives.
            return (json.GetProperty("weather")[0].GetProperty("icon").GetString(), json.GetProperty("main").GetProperty("temp").GetRawText());
        }
    }
}
