/*
 * Drives a dashboard widget for the team's next match. LoadData asks the match service for that
 * match and fills in localized texts. If the match is still ahead, it shows a live countdown
 * updated every half second by the Timer class at the bottom, then fetches a weather forecast for
 * the home team's or the opponent's location. With no match, it clears the weather and switches
 * the button text to an add prompt. GetWeather and GoToNextMatch read NextMatch without a null
 * check, so they rely on LoadData having found a match.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Platform;
using Cirrious.MvvmCross.Plugins.Messenger;
using Cirrious.MvvmCross.ViewModels;
using VelmeRex.Core.Models;
using VelmeRex.Core.Services.MatchService;
using VelmeRex.Core.Services.TeamService;
using VelmeRex.Core.Services.TextService;
using VelmeRex.Core.ViewModels.Base;
using VelmeRex.Core.ViewModels.Dashboard.Widgets;
using VelmeRex.Core.ViewModels.Matches;
using VelmeRex.Core.ViewModels.Matches.PlayMatch;

namespace VelmeRex.Core.ViewModels.Dashboard.Widgets
{
    public class NextMatchWidgetViewModel : MvxViewModel, IWidgetViewModel
    {
        private readonly IMatchService _matchService;
        private readonly ITextService _textService;
        private Timer _timer;
        private Match _nextMatch;
        private bool _noMatch;
        private Weather _weather;
        private bool _matchInLessThan24Hours;
        private bool _isLoaded;
        private string _countDownFormat;
        private string _nextMatchText;
        private string _noMatchesPlannedText;
        private string _nextMatchCountDown;
        private string _formattedMatch;
        private string _noMatchesText;
        private string _buttonText;

        public NextMatchWidgetViewModel()
        {
            IsLoaded = false;
            
            _matchService = Mvx.Resolve<IMatchService>();
            _textService = Mvx.Resolve<ITextService>();

            // LoadText uses _textService, so it has to run after the services are resolved.
            LoadText();
        }
        
        public Match NextMatch
        {
            get { return _nextMatch; }
            set
            {
                // Like every setter here, it raises PropertyChanged only when the value actually
                // changes, so reloading identical data does not refresh bindings.
                if (_nextMatch == value)
                    return;

                _nextMatch = value;
                RaisePropertyChanged(() => NextMatch);
            }
        }

        public bool NoMatch
        {
            get { return _noMatch; }
            set
            {
                if (_noMatch == value)
                    return;
                _noMatch = value;
                RaisePropertyChanged(() => NoMatch);
            }
        }

        public Weather Weather
        {
            get { return _weather; }
            set
            {
                if (_weather == value)
                    return;

                _weather = value;
                RaisePropertyChanged(() => Weather);
            }
        }

        /// <summary>
        /// Private, but it still notifies. It chooses which countdown format UpdateCountDownTimer
        /// uses and how many arguments that format receives.
        /// </summary>
        private bool MatchInLessThan24Hours
        {
            get { return _matchInLessThan24Hours; }
            set
            {
                if (_matchInLessThan24Hours == value)
                    return;

                _matchInLessThan24Hours = value;
                RaisePropertyChanged(() => MatchInLessThan24Hours);
            }
        }

        public bool IsLoaded
        {
            get { return _isLoaded; }
            set
            {
                if (_isLoaded == value)
                    return;

                _isLoaded = value;
                RaisePropertyChanged(() => IsLoaded);
            }
        }

        private string CountDownFormat
        {
            get { return _countDownFormat; }
            set
            {
                // The string setters compare ignoring case, so a new value that differs only in
                // letter case is neither stored nor announced.
                if (string.Equals(_countDownFormat, value, StringComparison.OrdinalIgnoreCase))
                    return;

                _countDownFormat = value;
                RaisePropertyChanged(() => CountDownFormat);
            }
        }

        public string NextMatchText
        {
            get { return _nextMatchText; }
            set
            {
                if (string.Equals(_nextMatchText, value, StringComparison.OrdinalIgnoreCase))
                    return;

                _nextMatchText = value;
                RaisePropertyChanged(() => NextMatchText);
            }
        }

        public string NoMatchesPlannedText
        {
            get { return _noMatchesPlannedText; }
            set
            {
                if (string.Equals(_noMatchesPlannedText, value, StringComparison.OrdinalIgnoreCase))
                    return;

                _noMatchesPlannedText = value;
                RaisePropertyChanged(() => NoMatchesPlannedText);
            }
        }

        public string NextMatchCountDown
        {
            get { return _nextMatchCountDown; }
            set
            {
                if (string.Equals(_nextMatchCountDown, value, StringComparison.OrdinalIgnoreCase))
                    return;

                _nextMatchCountDown = value;
                RaisePropertyChanged(() => NextMatchCountDown);
            }
        }

        public string FormattedMatch
        {
            get { return _formattedMatch; }
            set
            {
                if (string.Equals(_formattedMatch, value, StringComparison.OrdinalIgnoreCase))
                    return;

                _formattedMatch = value;
                RaisePropertyChanged(() => FormattedMatch);
            }
        }

        public string NoMatchesText
        {
            get { return _noMatchesText; }
            set
            {
                if (string.Equals(_noMatchesText, value, StringComparison.OrdinalIgnoreCase))
                    return;

                _noMatchesText = value;
                RaisePropertyChanged(() => NoMatchesText);
            }
        }

        public string ButtonText
        {
            get { return _buttonText; }
            set
            {
                if (string.Equals(_buttonText, value, StringComparison.OrdinalIgnoreCase))
                    return;

                _buttonText = value;
                RaisePropertyChanged(() => ButtonText);
            }
        }

        /// <summary>
        /// The whole load runs inside Task.Run, so every setter below raises its notifications from
        /// a thread-pool thread. IsLoaded is set last, after the weather has been awaited.
        /// </summary>
        public async Task LoadData()
        {
            await Task.Run(async () =>
            {
                NextMatch = _matchService.GetNextMatch();

                if (NextMatch != null)
                {
                    NoMatch = false;

                    ButtonText = _textService.GetLocalizedText("WidgetNextGoTo");
                    FormattedMatch = NextMatch.FormattedTitle;

                    // Only a future match gets a running countdown. A match whose time has already
                    // passed shows "-" instead.
                    if (NextMatch.Scheduled > DateTime.Now)
                    {
                        // For example, a match 30 hours away picks the "MatchCountDownOn" format,
                        // which takes days plus time, while one 5 hours away picks the on-day
                        // format, which takes the time only.
                        if ((NextMatch.Scheduled - DateTime.Now).TotalHours < 24)
                        {
                            MatchInLessThan24Hours = true;
                            CountDownFormat = _textService.GetLocalizedText("MatchCountDownOnDay");
                        }
                        else
                        {
                            MatchInLessThan24Hours = false;
                            CountDownFormat = _textService.GetLocalizedText("MatchCountDownOn");
                        }
                        // One direct call fills in the text at once instead of waiting for the
                        // timer's first 500 ms tick.
                        UpdateCountDownTimer(null);
                        // Passing true makes the timer run the callback inline in its loop, so
                        // ticks never overlap and each new delay starts only after the previous
                        // update has finished.
                        _timer = new Timer(UpdateCountDownTimer, null, 500, 500, true);
                    }
                    else
                    {
                        NextMatchCountDown = "-";
                    }

                    // Weather is fetched only when there is a match, and GetWeather itself skips
                    // matches already in the past.
                    await GetWeather();
                }
                else
                {
                    Weather = null;
                    ButtonText = _textService.GetLocalizedText("WidgetNextAdd");
                    NoMatch = true;
                }

                IsLoaded = true;
            });
        }
        
        private void LoadText()
        {
            NoMatchesText = _textService.GetLocalizedText("WidgetNextNoMatches");
            NextMatchText = _textService.GetLocalizedText("UpcomingMatch");
        }

        /// <summary>
        /// Looks up a forecast for the match location, using the number of calendar days until the
        /// match as the offset. The home team's city is used for home matches and the opponent's
        /// city otherwise.
        /// </summary>
        public async Task GetWeather()
        {
            if(NextMatch.Scheduled >= DateTime.Now)
            {
                TimeSpan timeSpan = NextMatch.Scheduled.Date - DateTime.Now.Date;
                int days = 0;
                // Calendar days from today to the match day; e.g. a match tomorrow morning gives 1,
                // even when it is under 24 hours away.
                if (timeSpan.TotalDays > 0)
                {
                    // Both dates are at midnight, so TotalDays is already a whole number. A match
                    // three calendar days ahead gives 3, and a match later today gives 0.
                    days = (int)System.Math.Floor(timeSpan.TotalDays);
                }
           
                var weatherService = Mvx.Resolve<VelmeRex.Core.Services.Weather.IWeatherService>();

                if (NextMatch.HomeMatch)
                {
                    // For home matches the location comes from the team returned by the team
                    // service, not from the match itself.
                    var teamService = Mvx.Resolve<ITeamService>();
                    var team = teamService.GetTeam();
                    Weather = await weatherService.GetForecast(team.City, team.Country, days);
                }
                else
                {
                    Weather = await weatherService.GetForecast(NextMatch.Opponent.City, NextMatch.Opponent.Country, days);
                }
            }
        }
        
        /// <summary>
        /// Formats the time left as H:MM:SS from the TimeSpan's components. Hours covers only 0 to
        /// 23, and the whole days are passed separately when the match is a day or more away.
        /// </summary>
        private void UpdateCountDownTimer(object sender)
        {
            //See if match was in the past for some reason, in this case stop the timer.
            if (NextMatch.Scheduled < DateTime.Now)
            {
                // Cancelling the timer's source ends its loop, so once the kickoff time passes the
                // "-" is not overwritten again.
                _timer.Cancel();
                NextMatchCountDown = "-";
                return;
            }

            var timeToMatch = NextMatch.Scheduled - DateTime.Now;
            
            // For example, 1 day 2 h 5 min 9 s gives the time string "2:05:09". The day count 1
            // goes to the format as the first argument and the time string as the second.
            var timeString = string.Empty + timeToMatch.Hours;
            timeString += ":" + (string.Empty + timeToMatch.Minutes).PadLeft(2, '0');
            timeString += ":" + (string.Empty + timeToMatch.Seconds).PadLeft(2, '0');

            if(MatchInLessThan24Hours)
            {
                // The under-24-hours format receives the time string as its only argument.
                NextMatchCountDown = string.Format(CountDownFormat, timeString);
            }
            else
            {
                NextMatchCountDown = string.Format(CountDownFormat, timeToMatch.Days, timeString);
            }
        }

        public void CancelCountDown()
        {
            // _timer stays null when LoadData never started a countdown, for example when there is
            // no match or it is already past.
            if (_timer != null)
            {
                _timer.Cancel();
            }
        }

        public void GoToAddMatch()
        {
            var mvxBundle = new MvxBundle();
            // An id of -1 opens the match screen for a new match, of the default Competition type.
            mvxBundle.Data.Add("id", "-1");
            // The type is sent as the enum's integer value written as a string, since the bundle
            // holds string values.
            mvxBundle.Data.Add("type", string.Empty + (int)MatchType.Competition);

            ShowViewModel<MatchViewModel>(mvxBundle);
        }

        public void GoToNextMatch()
        {
            var mvxBundle = new MvxBundle();
            // The match screen looks up the existing match by this id, and NextMatch must not be
            // null here.
            mvxBundle.Data.Add("id", string.Empty + NextMatch.Id);

            ShowViewModel<MatchActionViewModel>(mvxBundle);
        }
    }

    /// <summary>
    /// A periodic timer built on CancellationTokenSource. It waits for the due time, then calls the
    /// callback in a loop with a fixed delay between calls until cancellation is requested through
    /// its own Token.
    /// </summary>
    internal sealed class Timer : CancellationTokenSource
    {
        internal Timer(Action<object> callback, object state, int millisecondsDueTime, int millisecondsPeriod, bool waitForCallbackBeforeNextPeriod = false)
        {
            // The first delay observes Token. Cancelling before the due time cancels the delay,
            // and OnlyOnRanToCompletion then keeps the loop from ever starting.
            Task.Delay(millisecondsDueTime, Token)
                .ContinueWith(async (t, s) =>
                {
                    // The callback and its state arrive through the continuation's state object as
                    // a tuple, not as captured variables.
                    var tuple = (Tuple<Action<object>, object>)s;
                    while (!IsCancellationRequested)
                    {
                        if (waitForCallbackBeforeNextPeriod)
                        {
                            tuple.Item1(tuple.Item2);
                        }
                        else
                        {
                            // Without the wait flag, each call is started on the thread pool, so a
                            // slow callback can overlap the next tick.
                            Task.Run(() => tuple.Item1(tuple.Item2));
                        }

                        // Cancelling during this delay ends the loop by making the awaited delay
                        // throw a cancellation exception. ConfigureAwait(false) lets the loop
                        // resume on any thread-pool thread.
                        await 
                            Task.Delay(millisecondsPeriod, Token)
                            .ConfigureAwait(false);
                    }
                }, Tuple.Create(callback, state),
                    CancellationToken.None,
                    TaskContinuationOptions.OnlyOnRanToCompletion | TaskContinuationOptions.ExecuteSynchronously,
                    TaskScheduler.Default);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Cancelling before the base dispose signals the token, so the running loop stops
                // instead of continuing with a disposed source.
                Cancel();
            }
            base.Dispose(disposing);
        }
    }
}
