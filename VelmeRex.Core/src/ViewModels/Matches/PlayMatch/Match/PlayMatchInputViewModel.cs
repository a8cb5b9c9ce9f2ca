/*
 * Runs the live match-entry screen. It keeps the match clock, the score and a newest-first list of
 * match events, and saves them when the match ends. StartHalf and EndHalf move Status through
 * Planned, FirstHalf, HalfTime, SecondHalf and Finished, and both log their events through
 * AddEvent, which stamps the time, the match id and a minute taken from GetMinute. A timer calls
 * UpdateCountDownTimer to refresh TimerText from EndOfHalf and to flag once per half that time is
 * up, while pausing and resuming shift EndOfHalf. User commands, card and goal entries, and
 * formation or substitution messages all go into AddEvent, and OnDeleteEventCommand removes an
 * event after the user confirms.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Plugins.Messenger;
using Cirrious.MvvmCross.ViewModels;
using Newtonsoft.Json;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Messages;
using VelmeRex.Core.Models;
using VelmeRex.Core.Services.MatchPlayService;
using VelmeRex.Core.Services.MatchService;
using VelmeRex.Core.Services.NativeResolver;
using VelmeRex.Core.Services.TeamService;
using VelmeRex.Core.Services.TextService;
using VelmeRex.Core.Services.Weather;
using VelmeRex.Core.ViewModels.Base;
using VelmeRex.Core.ViewModels.Dashboard.Widgets;

namespace VelmeRex.Core.ViewModels.Matches.PlayMatch.Match
{
    /// <summary>
    /// Holds all state for one match being played. Match and PlayMatchViewModel must be assigned
    /// before LoadData, StartHalf or any event method runs, because they are read without null
    /// checks. UnregisterForMessages and CancelTimer release what RegisterForMessages and StartHalf
    /// set up.
    /// </summary>
    public class PlayMatchInputViewModel : BaseViewModel
    {
        /// <summary>
        /// Used both to subscribe to formation and substitution messages and to publish
        /// MatchTimerUpMessage when a half's time runs out.
        /// </summary>
        private readonly IMvxMessenger _messenger;
        /// <summary>
        /// Supplies every localized caption in LoadText, plus the Unknown, Yes and No texts that
        /// are looked up at the moment they are used.
        /// </summary>
        private readonly ITextService _textService;

        /// <summary>
        /// Set once the time-up branch of UpdateCountDownTimer has run, so HalfCanBeEnded, the end
        /// caption and MatchTimerUpMessage happen only once per half. StartHalf clears it.
        /// </summary>
        private bool _firedEndOfHalfMessage;
        /// <summary>
        /// Tokens kept from RegisterForMessages. UnregisterForMessages unsubscribes and disposes
        /// both.
        /// </summary>
        private MvxSubscriptionToken _formationToken;
        private MvxSubscriptionToken _subToken;
        /// <summary>
        /// Created by StartHalf with UpdateCountDownTimer as its callback. CancelTimer cancels and
        /// disposes it.
        /// </summary>
        private Timer _timer;

        /// <summary>
        /// Set from the configured sport in LoadData and not recomputed afterwards.
        /// </summary>
        public bool IsHockeyMatch
        {
            get
            {
                return _isHockeyMatch;
            }
            set
            {
                if (_isHockeyMatch == value)
                {
                    return;
                }

                _isHockeyMatch = value;
                RaisePropertyChanged(() => IsHockeyMatch);
            }
        }

        /// <summary>
        /// Parent view model. UpdateCountDownTimer passes the current minute to it,
        /// AddMatchStartEvent reads the line-up through it, and SaveMatch closes it.
        /// </summary>
        public PlayMatchViewModel PlayMatchViewModel
        {
            get { return _playMatchViewModel; }
            set
            {
                if (_playMatchViewModel == value)
                {
                    return;
                }

                _playMatchViewModel = value;
                RaisePropertyChanged(() => PlayMatchViewModel);
            }
        }

        public Models.Match Match
        {
            get { return _match; }
            set
            {
                if (_match == value)
                {
                    return;
                }

                _match = value;
                RaisePropertyChanged(() => Match);
            }
        }

        /// <summary>
        /// True only while a half is running: StartHalf sets it and EndHalf clears it.
        /// </summary>
        public bool InputControlsEnabled
        {
            get { return _inputControlsEnabled; }
            set
            {
                if (_inputControlsEnabled == value)
                {
                    return;
                }

                _inputControlsEnabled = value;
                RaisePropertyChanged(() => InputControlsEnabled);
            }
        }

        /// <summary>
        /// Set by StartHalf and cleared by EndHalf.
        /// </summary>
        public bool TimerIsRunning
        {
            get { return _timerIsRunning; }
            set
            {
                if (_timerIsRunning == value)
                {
                    return;
                }

                _timerIsRunning = value;
                RaisePropertyChanged(() => TimerIsRunning);
            }
        }

        /// <summary>
        /// Becomes true when UpdateCountDownTimer finds the half's time has run out. StartHalf and
        /// EndHalf set it back to false.
        /// </summary>
        public bool HalfCanBeEnded
        {
            get { return _halfCanBeEnded; }
            set
            {
                if (_halfCanBeEnded == value)
                {
                    return;
                }

                _halfCanBeEnded = value;
                RaisePropertyChanged(() => HalfCanBeEnded);
            }
        }

        /// <summary>
        /// These score counters are raised by AddGoalEvent and lowered when a goal event is
        /// deleted. They are kept alongside MatchEvents rather than counted from it.
        /// </summary>
        public int GoalsAhead
        {
            get { return _goalsAhead; }
            set
            {
                if (_goalsAhead == value)
                {
                    return;
                }

                _goalsAhead = value;
                RaisePropertyChanged(() => GoalsAhead);
            }
        }

        public int GoalsAgainst
        {
            get { return _goalsAgainst; }
            set
            {
                if (_goalsAgainst == value)
                {
                    return;
                }

                _goalsAgainst = value;
                RaisePropertyChanged(() => GoalsAgainst);
            }
        }

        public string HomeTeamName
        {
            get { return _homeTeamName; }
            set
            {
                if (string.Equals(_homeTeamName, value, StringComparison.Ordinal))
                {
                    return;
                }

                _homeTeamName = value;
                RaisePropertyChanged(() => HomeTeamName);
            }
        }

        public string AwayTeamName
        {
            get { return _awayTeamName; }
            set
            {
                if (string.Equals(_awayTeamName, value, StringComparison.Ordinal))
                {
                    return;
                }

                _awayTeamName = value;
                RaisePropertyChanged(() => AwayTeamName);
            }
        }

        /// <summary>
        /// Shows the start caption before kick-off, a mm:ss clock while a half runs, the
        /// end-of-half or end-of-match caption once time is up, the resume caption at half time,
        /// and an empty string after the match.
        /// </summary>
        public string TimerText
        {
            get { return _timerText; }
            set
            {
                if (string.Equals(_timerText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _timerText = value;
                RaisePropertyChanged(() => TimerText);
            }
        }

        public ICommand PenaltyCornerAgainstCommand
        {
            get { return _penaltyCornerAgainstCommand; }
            set
            {
                if (_penaltyCornerAgainstCommand == value)
                {
                    return;
                }

                _penaltyCornerAgainstCommand = value;
                RaisePropertyChanged(() => PenaltyCornerAgainstCommand);
            }
        }

        public ICommand PenaltyCornerAheadCommand
        {
            get { return _penaltyCornerAheadCommand; }
            set
            {
                if (_penaltyCornerAheadCommand == value)
                {
                    return;
                }

                _penaltyCornerAheadCommand = value;
                RaisePropertyChanged(() => PenaltyCornerAheadCommand);
            }
        }

        public ICommand PenaltyAgainstCommand
        {
            get { return _penaltyAgainstCommand; }
            set
            {
                if (_penaltyAgainstCommand == value)
                {
                    return;
                }

                _penaltyAgainstCommand = value;
                RaisePropertyChanged(() => PenaltyAgainstCommand);
            }
        }

        public ICommand PenaltyAheadCommand
        {
            get { return _penaltyAheadCommand; }
            set
            {
                if (_penaltyAheadCommand == value)
                {
                    return;
                }

                _penaltyAheadCommand = value;
                RaisePropertyChanged(() => PenaltyAheadCommand);
            }
        }

        public ICommand CornerAheadCommand
        {
            get { return _cornerAheadCommand; }
            set
            {
                if (_cornerAheadCommand == value)
                {
                    return;
                }

                _cornerAheadCommand = value;
                RaisePropertyChanged(() => CornerAheadCommand);
            }
        }

        public ICommand CornerAgainstCommand
        {
            get { return _cornerAgainstCommand; }
            set
            {
                if (_cornerAgainstCommand == value)
                {
                    return;
                }

                _cornerAgainstCommand = value;
                RaisePropertyChanged(() => CornerAgainstCommand);
            }
        }

        public ICommand FoulAgainstCommand
        {
            get { return _foulAgainstCommand; }
            set
            {
                if (_foulAgainstCommand == value)
                {
                    return;
                }

                _foulAgainstCommand = value;
                RaisePropertyChanged(() => FoulAgainstCommand);
            }
        }

        public ICommand FoulAheadCommand
        {
            get { return _foulAheadCommand; }
            set
            {
                if (_foulAheadCommand == value)
                {
                    return;
                }

                _foulAheadCommand = value;
                RaisePropertyChanged(() => FoulAheadCommand);
            }
        }

        /// <summary>
        /// Takes the MatchEvent to remove as its command parameter.
        /// </summary>
        public ICommand DeleteEventCommand
        {
            get { return _deleteEventCommand; }
            set
            {
                if (_deleteEventCommand == value)
                {
                    return;
                }

                _deleteEventCommand = value;
                RaisePropertyChanged(() => DeleteEventCommand);
            }
        }

        /// <summary>
        /// Only StartHalf and EndHalf change it here. GetMinute, UpdateCountDownTimer and the
        /// formation and substitution handlers branch on it.
        /// </summary>
        public MatchStatus Status
        {
            get { return _matchStatus; }
            set
            {
                if (_matchStatus == value)
                {
                    return;
                }

                _matchStatus = value;
                RaisePropertyChanged(() => Status);
            }
        }

        /// <summary>
        /// LoadCardPlayers replaces it with a new list on each call, so bindings always see a new
        /// reference.
        /// </summary>
        public List<Player> CardPlayers
        {
            get { return _cardPlayers; }
            set
            {
                if (_cardPlayers == value)
                {
                    return;
                }

                _cardPlayers = value;
                RaisePropertyChanged(() => CardPlayers);
            }
        }

        /// <summary>
        /// Same pattern as CardPlayers, filled by LoadGoalPlayers.
        /// </summary>
        public List<Player> GoalPlayers
        {
            get { return _goalPlayers; }
            set
            {
                if (_goalPlayers == value)
                {
                    return;
                }

                _goalPlayers = value;
                RaisePropertyChanged(() => GoalPlayers);
            }
        }

        public bool CardPlayersListVisible
        {
            get { return _cardPlayersListVisible; }
            set
            {
                if (_cardPlayersListVisible == value)
                {
                    return;
                }

                _cardPlayersListVisible = value;
                RaisePropertyChanged(() => CardPlayersListVisible);
            }
        }

        public bool GoalPlayersListVisible
        {
            get { return _goalPlayersListVisible; }
            set
            {
                if (_goalPlayersListVisible == value)
                {
                    return;
                }

                _goalPlayersListVisible = value;
                RaisePropertyChanged(() => GoalPlayersListVisible);
            }
        }

        private string DeleteGoalText
        {
            get { return _deleteGoalText; }
            set
            {
                if (string.Equals(_deleteGoalText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _deleteGoalText = value;
                RaisePropertyChanged(() => DeleteGoalText);
            }
        }

        private string DeleteCardText
        {
            get { return _deleteCardText; }
            set
            {
                if (string.Equals(_deleteCardText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _deleteCardText = value;
                RaisePropertyChanged(() => DeleteCardText);
            }
        }

        private string DeleteCornerText
        {
            get { return _deleteCornerText; }
            set
            {
                if (string.Equals(_deleteCornerText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _deleteCornerText = value;
                RaisePropertyChanged(() => DeleteCornerText);
            }
        }

        private string DeletePenaltyText
        {
            get { return _deletePenaltyText; }
            set
            {
                if (string.Equals(_deletePenaltyText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _deletePenaltyText = value;
                RaisePropertyChanged(() => DeletePenaltyText);
            }
        }

        private string DeleteAssistText
        {
            get { return _deleteAssistText; }
            set
            {
                if (string.Equals(_deleteAssistText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _deleteAssistText = value;
                RaisePropertyChanged(() => DeleteAssistText);
            }
        }

        public string DeleteFoulText
        {
            get { return _deleteFoulText; }
            set
            {
                if (string.Equals(_deleteFoulText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _deleteFoulText = value;
                RaisePropertyChanged(() => DeleteFoulText);
            }
        }

        public string GreenCardText
        {
            get { return _greenCardText; }
            set
            {
                if (string.Equals(_greenCardText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _greenCardText = value;
                RaisePropertyChanged(() => GreenCardText);
            }
        }

        public string YellowCardText
        {
            get { return _yellowCardText; }
            set
            {
                if (string.Equals(_yellowCardText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _yellowCardText = value;
                RaisePropertyChanged(() => YellowCardText);
            }
        }

        public string RedCardText
        {
            get { return _redCardText; }
            set
            {
                if (string.Equals(_redCardText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _redCardText = value;
                RaisePropertyChanged(() => RedCardText);
            }
        }

        public string SelectCardText
        {
            get { return _selectCardText; }
            set
            {
                if (string.Equals(_selectCardText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _selectCardText = value;
                RaisePropertyChanged(() => SelectCardText);
            }
        }

        public string SelectGoalText
        {
            get { return _selectGoalText; }
            set
            {
                if (string.Equals(_selectGoalText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _selectGoalText = value;
                RaisePropertyChanged(() => SelectGoalText);
            }
        }

        public string FieldGoalText
        {
            get { return _fieldGoalText; }
            set
            {
                if (string.Equals(_fieldGoalText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _fieldGoalText = value;
                RaisePropertyChanged(() => FieldGoalText);
            }
        }

        public string AssistText
        {
            get { return _assistText; }
            set
            {
                if (string.Equals(_assistText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _assistText = value;
                RaisePropertyChanged(() => AssistText);
            }
        }

        public string ConfirmAssistText
        {
            get { return _confirmAssistText; }
            set
            {
                if (string.Equals(_confirmAssistText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _confirmAssistText = value;
                RaisePropertyChanged(() => ConfirmAssistText);
            }
        }

        public string SelectAssistText
        {
            get { return _selectAssistText; }
            set
            {
                if (string.Equals(_selectAssistText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _selectAssistText = value;
                RaisePropertyChanged(() => SelectAssistText);
            }
        }

        private string SavingText
        {
            get { return _savingText; }
            set
            {
                if (string.Equals(_savingText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _savingText = value;
                RaisePropertyChanged(() => SavingText);
            }
        }

        /// <summary>
        /// Wall-clock time at which the running half is due to end. StartHalf sets it from
        /// Match.Duration, resuming after a pause moves it later, and both the clock text and
        /// GetMinute measure from it.
        /// </summary>
        public DateTime EndOfHalf
        {
            get { return _endOfHalf; }
            set
            {
                if (DateTime.Equals(_endOfHalf, value))
                {
                    return;
                }

                _endOfHalf = value;
                RaisePropertyChanged(() => EndOfHalf);
            }
        }

        /// <summary>
        /// Set by HandlePauseTimeCommand and cleared by HandleResumeTimeCommand, after EndOfHalf
        /// has been shifted.
        /// </summary>
        public bool TimeIsPaused
        {
            get { return _timeIsPaused; }
            set
            {
                if (_timeIsPaused == value)
                {
                    return;
                }

                _timeIsPaused = value;
                RaisePropertyChanged(() => TimeIsPaused);
            }
        }

        /// <summary>
        /// Written by HandlePauseTimeCommand and read by HandleResumeTimeCommand to measure how
        /// long the pause lasted.
        /// </summary>
        private DateTime PauseStarted
        {
            get { return _pauseStarted; }
            set
            {
                if (DateTime.Equals(_pauseStarted, value))
                {
                    return;
                }

                _pauseStarted = value;
                RaisePropertyChanged(() => PauseStarted);
            }
        }

        /// <summary>
        /// Newest first, because AddEvent inserts at index 0 by default. Additions and removals
        /// change this same list, and the setter ignores the same reference, so a bound view hears
        /// of a change only through the null-and-back swap in AddEvent and OnDeleteEventCommand.
        /// </summary>
        public List<MatchEvent> MatchEvents
        {
            get { return _matchEvents; }
            set
            {
                if (_matchEvents == value)
                {
                    return;
                }

                _matchEvents = value;
                RaisePropertyChanged(() => MatchEvents);
            }
        }

        /// <summary>
        /// Services are resolved from the MvvmCross IoC container. MatchEvents starts as an empty
        /// list because AddEvent and OnDeleteEventCommand use it without a null check. LoadText
        /// runs before the commands are built, so TimerText already holds the start caption.
        /// </summary>
        public PlayMatchInputViewModel()
        {
            _messenger = Mvx.Resolve<IMvxMessenger>();
            _textService = Mvx.Resolve<ITextService>();

            MatchEvents = new List<MatchEvent>();

            LoadText();

            PenaltyCornerAheadCommand = new MvxCommand(OnPenaltyCornerAheadCommand);
            PenaltyCornerAgainstCommand = new MvxCommand(OnPenaltyCornerAgainstCommand);
            PenaltyAgainstCommand = new MvxCommand(OnPenaltyAgainstCommand);
            PenaltyAheadCommand = new MvxCommand(OnPenaltyAheadCommand);
            FoulAgainstCommand = new MvxCommand(OnFoulAgainstCommand);
            FoulAheadCommand = new MvxCommand(OnFoulAheadCommand);
            DeleteEventCommand = new MvxCommand<MatchEvent>(OnDeleteEventCommand);
            CornerAheadCommand = new MvxCommand(OnCornerAheadCommand);
            CornerAgainstCommand = new MvxCommand(OnCornerAgainstCommand);
        }


        /// <summary>
        /// Must run after Match is assigned, since it reads Match.Opponent. The home label is
        /// always the session's own team name, whether or not Match.HomeMatch is set.
        /// </summary>
        public void LoadData()
        {
            IsHockeyMatch = Configuration.SportType == SportType.FieldHockey;

            HomeTeamName = Session.Instance.TeamName;
            AwayTeamName = Match.Opponent.FormattedName;
        }

        /// <summary>
        /// Fills every caption once from the text service. Field hockey uses different keys for the
        /// penalty caption and for the corner and penalty delete prompts, and every other sport
        /// uses the second set of keys.
        /// </summary>
        private void LoadText()
        {
            StartMatchText = _textService.GetLocalizedText("StartMatch");
            ResumeMatchText = _textService.GetLocalizedText("ResumeMatch");
            EndHalfText = _textService.GetLocalizedText("EndHalf");

            // TimerText starts as the start-match caption and keeps it until StartHalf's first
            // clock update replaces it.
            TimerText = StartMatchText;
            Title = _textService.GetLocalizedText("Match");
            GoalText = _textService.GetLocalizedText("Goal");
            if (Configuration.SportType == SportType.FieldHockey)
            {
                PenaltyText = _textService.GetLocalizedText("PenaltyHockey");
            }
            else
            {
                PenaltyText = _textService.GetLocalizedText("Penalty");
            }
            PenaltyCornerText = _textService.GetLocalizedText("PenaltyCorner");
            CardText = _textService.GetLocalizedText("Card");
            FoulText = _textService.GetLocalizedText("Foul");
            EndMatchText = _textService.GetLocalizedText("EndMatch");
            CornerText = _textService.GetLocalizedText("Corner");
            GreenCardText = _textService.GetLocalizedText("matchevent_green_card");
            YellowCardText = _textService.GetLocalizedText("matchevent_yellow_card");
            RedCardText = _textService.GetLocalizedText("matchevent_red_card");
            DeleteCardText = _textService.GetLocalizedText("delete_card");
            DeleteGoalText = _textService.GetLocalizedText("delete_goal");
            DeleteFoulText = _textService.GetLocalizedText("delete_foul");
            DeleteAssistText = _textService.GetLocalizedText("delete_assist");
            SavingText = _textService.GetLocalizedText("Saving");
            if (Configuration.SportType == SportType.FieldHockey)
            {
                DeleteCornerText = _textService.GetLocalizedText("delete_penaltycorner");
            }
            else
            {
                DeleteCornerText = _textService.GetLocalizedText("delete_corner");
            }
            if (Configuration.SportType == SportType.FieldHockey)
            {
                DeletePenaltyText = _textService.GetLocalizedText("delete_penalty");
            }
            else
            {
                DeletePenaltyText = _textService.GetLocalizedText("delete_football_penalty");
            }
            FieldGoalText = _textService.GetLocalizedText("FieldGoal");
            SelectCardText = _textService.GetLocalizedText("SelectCard");
            SelectGoalText = _textService.GetLocalizedText("SelectGoal");
            AssistText = _textService.GetLocalizedText("Assist");
            ConfirmAssistText = _textService.GetLocalizedText("ConfirmAssist");
            SelectAssistText = _textService.GetLocalizedText("SelectAssist");
        }

        /// <summary>
        /// Handlers run on the main thread, so they can set bound properties directly. The tokens
        /// are kept in fields because the MvvmCross messenger drops a subscription once its token
        /// is no longer referenced.
        /// </summary>
        public void RegisterForMessages()
        {
            _formationToken = _messenger.SubscribeOnMainThread<PlayMatchChangedFormationMessage>(OnFormationChanged);
            _subToken = _messenger.SubscribeOnMainThread<PlayMatchSubMessage>(OnSubstitutePlayer);
        }

        /// <summary>
        /// Expects RegisterForMessages to have run first, because both tokens are used here without
        /// a null check.
        /// </summary>
        public void UnregisterForMessages()
        {
            _messenger.Unsubscribe<PlayMatchChangedFormationMessage>(_formationToken);
            _formationToken.Dispose();

            _messenger.Unsubscribe<PlayMatchSubMessage>(_subToken);
            _subToken.Dispose();
        }

        #region Event Actions

        /// <summary>
        /// Formation changes are logged only while the match is under way, from the first half
        /// through the second. Before kick-off and after the end they are ignored. PayLoad holds
        /// the new formation's name, SecondaryEventId its id and ThirdEventId the old formation's
        /// id.
        /// </summary>
        private void OnFormationChanged(PlayMatchChangedFormationMessage message)
        {
            if (Status == MatchStatus.FirstHalf || Status == MatchStatus.HalfTime ||
                Status == MatchStatus.SecondHalf)
            {
                AddEvent(new MatchEvent
                {
                    Type = MatchEventType.SwitchFormation,
                    PayLoad = message.NewFormation.Name,
                    SecondaryEventId = message.NewFormation.Id,
                    ThirdEventId = message.OldFormation.Id
                });
            }
        }

        /// <summary>
        /// Uses the same status window as formation changes. PayLoad is the old and new player
        /// names joined by a pipe, with the old player's id in SecondaryEventId and the new
        /// player's in ThirdEventId.
        /// </summary>
        private void OnSubstitutePlayer(PlayMatchSubMessage message)
        {
            if (Status == MatchStatus.FirstHalf || Status == MatchStatus.HalfTime ||
                Status == MatchStatus.SecondHalf)
            {
                AddEvent(new MatchEvent
                {
                    PayLoad = message.OldPlayer.Name + "|" + message.NewPlayer.Name,
                    SecondaryEventId = message.OldPlayer.Id,
                    ThirdEventId = message.NewPlayer.Id,
                    Type = MatchEventType.SubstitudePlayer
                });
            }
        }

        /// <summary>
        /// Async void because it is a command handler. It awaits the confirmation dialog before it
        /// touches the score or the list.
        /// </summary>
        private async void OnDeleteEventCommand(MatchEvent matchEvent)
        {
            var message = string.Empty;

            // Picks the confirmation text by event family. Types not listed, such as
            // substitutions, formation switches, weather, half markers and pauses, leave the
            // message empty and so cannot be deleted through this command.
            switch (matchEvent.Type)
            {
                case MatchEventType.PenaltyCornerAhead:
                case MatchEventType.PenaltyCornerAgainst:
                case MatchEventType.CornerAhead:
                case MatchEventType.CornerAgainst:
                    message = DeleteCornerText;
                    break;
                case MatchEventType.PenaltyAhead:
                case MatchEventType.PenaltyAgainst:
                    message = DeletePenaltyText;
                    break;
                case MatchEventType.GoalAhead:
                case MatchEventType.GoalAgainst:
                    message = DeleteGoalText;
                    break;
                case MatchEventType.GreenCardAhead:
                case MatchEventType.GreenCardAgainst:
                case MatchEventType.YellowCardAhead:
                case MatchEventType.YellowCardAgainst:
                case MatchEventType.RedCardAhead:
                case MatchEventType.RedCardAgainst:
                    message = DeleteCardText;
                    break;
                case MatchEventType.AssistAhead:
                    message = DeleteAssistText;
                    break;
                case MatchEventType.FoulAhead:
                case MatchEventType.FoulAgainst:
                    message = DeleteFoulText;
                    break;
            }

            // An empty message also results when a localized text comes back empty, and that
            // blocks the deletion in the same way.
            if (string.IsNullOrEmpty(message))
            {
                return;
            }

            var result = await UserDialogs.Instance.ConfirmAsync(message);
            if (result)
            {
                // The goal counters change only for a confirmed goal deletion, mirroring the
                // increments in AddGoalEvent.
                if (matchEvent.Type == MatchEventType.GoalAgainst)
                {
                    GoalsAgainst--;
                }

                if (matchEvent.Type == MatchEventType.GoalAhead)
                {
                    GoalsAhead--;
                }

                // Clearing and then restoring the same list makes the setter raise PropertyChanged
                // twice, since assigning the same reference again would be ignored. Remove drops
                // the first entry equal to matchEvent, and if none matches the list is left
                // unchanged.
                var tempList = MatchEvents;
                MatchEvents = null;
                tempList.Remove(matchEvent);
                MatchEvents = tempList;
            }
        }

        /// <summary>
        /// The stop is logged before PauseStarted is set, so it carries the minute GetMinute gives
        /// at that moment. HandleResumeTimeCommand measures the pause from PauseStarted, so each
        /// resume is expected to follow a pause.
        /// </summary>
        public void HandlePauseTimeCommand()
        {
            AddEvent(new MatchEvent
            {
                Type = MatchEventType.TimeStoped,
                PayLoad = string.Empty,
                SecondaryEventId = -1
            });
            PauseStarted = DateTime.Now;
            TimeIsPaused = true;
        }

        public void HandleResumeTimeCommand()
        {
            // The resume is logged before EndOfHalf moves, so its minute is worked out from the
            // pre-pause end time.
            AddEvent(new MatchEvent
            {
                Type = MatchEventType.TimeStarted,
                PayLoad = string.Empty,
                SecondaryEventId = -1
            });
            // The end of the half moves later by exactly how long the pause lasted, so paused time
            // never counts against the half. For example, a pause started at 10:00:00 and resumed
            // at 10:02:30 pushes EndOfHalf back 2 minutes 30 seconds.
            EndOfHalf = EndOfHalf.Add(DateTime.Now - PauseStarted);
            // The flag is cleared last, so the next tick already measures from the shifted
            // EndOfHalf.
            TimeIsPaused = false;
        }

        /// <summary>
        /// Starts either half: from Planned it starts the match, and from HalfTime it starts the
        /// second half. Any other status only resets EndOfHalf and the flags and creates a new
        /// timer, without logging an event.
        /// </summary>
        public void StartHalf()
        {
            // In the test configuration each half lasts ten seconds. Otherwise it lasts
            // Match.Duration seconds, so Duration 2100 ends the half 35 minutes after this call.
            if (Configuration.IsTestVersion)
            {
                EndOfHalf = DateTime.Now.AddSeconds(10);
            }
            else
            {
                EndOfHalf = DateTime.Now.AddSeconds(Match.Duration);
            }

            // Only the first start sends the MatchStarted analytics event, with the match title in
            // single quotes.
            if (Status == MatchStatus.Planned)
            {
                var sendTrackAnalytics = string.Empty;
                sendTrackAnalytics += "Match: '" + Match.FormattedTitle + "'";
                Mvx.Resolve<INativeResolverService>().TrackEvent("MatchStarted", sendTrackAnalytics);

                // This is called while Status is still Planned, so these events get minute 1
                // from GetMinute. Both are inserted at the top, so FirstHalfStarted ends up listed
                // above MatchStarted.
                AddMatchStartEvent();
                AddEvent(new MatchEvent
                {
                    Type = MatchEventType.FirstHalfStarted,
                    PayLoad = string.Empty,
                    SecondaryEventId = -1
                });
                Status = MatchStatus.FirstHalf;
            }
            else if (Status == MatchStatus.HalfTime)
            {
                // SecondHalfStarted takes its minute from Match.Duration inside AddEvent, not from
                // GetMinute.
                AddEvent(new MatchEvent
                {
                    Type = MatchEventType.SecondHalfStarted,
                    PayLoad = string.Empty,
                    SecondaryEventId = -1
                });
                Status = MatchStatus.SecondHalf;
            }

            // The flags are reset for every half. Clearing _firedEndOfHalfMessage lets the time-up
            // branch fire again in the second half.
            TimerIsRunning = true;
            HalfCanBeEnded = false;
            InputControlsEnabled = true;
            _firedEndOfHalfMessage = false;

            // One immediate update fills TimerText at once instead of leaving the start or resume
            // caption until the timer's first callback.
            UpdateCountDownTimer(null);

            // A new timer is created for each half with UpdateCountDownTimer as its callback, and
            // CancelTimer stops it.
            _timer = new Timer(UpdateCountDownTimer, null, 500, 500, true);
        }

        /// <summary>
        /// Ends the first half when Status is FirstHalf. Any other status is treated as the end of
        /// the match, which logs, reports, saves and closes.
        /// </summary>
        public void EndHalf()
        {
            TimerIsRunning = false;
            InputControlsEnabled = false;
            HalfCanBeEnded = false;

            // The HalfTime event is added while Status is still FirstHalf, so GetMinute gives it a
            // first-half minute. In the same way MatchEnded gets a second-half minute, because
            // Status becomes Finished only afterwards.
            if (Status == MatchStatus.FirstHalf)
            {
                AddEvent(new MatchEvent
                {
                    Type = MatchEventType.HalfTime,
                    PayLoad = string.Empty,
                    SecondaryEventId = -1
                });
                TimerText = ResumeMatchText;

                Status = MatchStatus.HalfTime;
            }
            else
            {
                AddEvent(new MatchEvent
                {
                    Type = MatchEventType.MatchEnded,
                    PayLoad = string.Empty,
                    SecondaryEventId = -1
                });
                // MatchEnded is already in MatchEvents, so the serialized log includes it. If
                // serialization throws, the same analytics event is sent with NODATA in place of
                // the log, so the end of the match is still reported.
                try
                {
                    var eventLog = JsonConvert.SerializeObject(MatchEvents);

                    var sendTrackAnalytics = "Match: '" + Match.FormattedTitle + "'";
                    sendTrackAnalytics += "|Log: '" + eventLog + "'";

                    Mvx.Resolve<INativeResolverService>().TrackEvent("CompleteMatch", sendTrackAnalytics);
                }
                catch (Exception)
                {
                    var sendTrackAnalytics = "Match: '" + Match.FormattedTitle + "'";
                    sendTrackAnalytics += "|Log: 'NODATA'";

                    Mvx.Resolve<INativeResolverService>().TrackEvent("CompleteMatch", sendTrackAnalytics);
                }

                // Finished is set before saving, so GetMinute returns -1 and the message handlers
                // ignore new messages while SaveMatch runs.
                TimerText = string.Empty;
                Status = MatchStatus.Finished;

                SaveMatch();
            }
        }

        /// <summary>
        /// Async void, so EndHalf returns before saving completes. A loading dialog covers the
        /// save, the match and its events are written on a worker thread, and only then is the
        /// parent view model closed.
        /// </summary>
        private async void SaveMatch()
        {
            var loader = UserDialogs.Instance.Loading(SavingText);

            await Task.Run(() =>
            {
                // Match.MatchStatus is the stored status and is separate from this view model's
                // Status property, so it is set here before the match is saved.
                Match.MatchStatus = MatchStatus.Finished;
                var matchService = Mvx.Resolve<IMatchService>();
                matchService.SaveMatch(Match);

                var matchPlayService = Mvx.Resolve<IMatchPlayService>();
                matchPlayService.SaveMatchEvents(Match, MatchEvents);
            });

            loader.Dispose();

            Close(PlayMatchViewModel);
        }

        /// <summary>
        /// StartHalf also calls this directly with null, outside the timer.
        /// </summary>
        private void UpdateCountDownTimer(object sender)
        {
            // Ticks are ignored while paused, so the timer text holds still. EndOfHalf is
            // corrected only on resume.
            if (TimeIsPaused)
            {
                return;
            }

            // Remaining time of the half. It becomes zero or negative once EndOfHalf has passed,
            // which sends control to the time-up branch.
            var timeSpan = EndOfHalf - DateTime.Now;
            if (timeSpan.TotalSeconds > 0)
            {
                #region Fix First 20 minutes error

                if (Configuration.SportType == SportType.Football)
                {

                    if (Status == MatchStatus.SecondHalf)
                    {
                        // In football the clock counts up. Elapsed time is now minus the half's
                        // start, which is EndOfHalf less Duration. In the second half, Duration
                        // is added so the clock carries on from the first half. For example, with
                        // Duration 2700 and 10 minutes played, the first half shows 10:00 and the
                        // second half shows 55:00.
                        timeSpan = DateTime.Now - EndOfHalf.AddSeconds(-Match.Duration);
                        timeSpan = timeSpan.Add(new TimeSpan(0, 0, Match.Duration));
                    }
                    else
                    {
                        // First half: the time elapsed since the half began, with nothing carried
                        // over.
                        timeSpan = DateTime.Now - EndOfHalf.AddSeconds(-Match.Duration);
                    }
                    // TotalMinutes is floored so the football clock can run past 59, as it does in
                    // the second half. For example, 12 minutes 5 seconds elapsed gives 12:05.
                    TimerText = Convert.ToString(Math.Floor(timeSpan.TotalMinutes)).PadLeft(2, '0') + ":" +
                           Convert.ToString(timeSpan.Seconds).PadLeft(2, '0');
                }

                #endregion
                else
                {
                    // Other sports count down. With 1500 seconds left the text is 25:00. Minutes
                    // here is the TimeSpan's minutes component, from 0 to 59, while the football
                    // branch uses floored TotalMinutes.
                    TimerText = Convert.ToString(timeSpan.Minutes).PadLeft(2, '0') + ":" +
                           Convert.ToString(timeSpan.Seconds).PadLeft(2, '0');
                }
                // On each tick with time left, the current match minute is passed up to the parent
                // view model.
                PlayMatchViewModel.UpdateMinute(GetMinute());
            }
            else if (!_firedEndOfHalfMessage)
            {
                // Reached on the first tick at or after EndOfHalf: the half may now be ended, the
                // clock text is replaced, and MatchTimerUpMessage is published. Later ticks do
                // nothing until StartHalf resets the flag.
                _firedEndOfHalfMessage = true;

                HalfCanBeEnded = true;

                // Any status other than FirstHalf shows the end-match caption.
                TimerText = Status == MatchStatus.FirstHalf ? EndHalfText : EndMatchText;

                _messenger.Publish(new MatchTimerUpMessage());
            }
        }

        /// <summary>
        /// Every event passes through here. It stamps the wall-clock time and the match id, works
        /// out the minute, then inserts at offset, which defaults to 0 so the newest event comes
        /// first. An offset larger than the list's count makes List.Insert throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void AddEvent(MatchEvent matchEvent, int offset = 0)
        {
            matchEvent.DateTime = DateTime.Now;
            matchEvent.MatchId = Match.Id;

            // Both sport branches assign Minute the same way: SecondHalfStarted gets the fixed
            // minute, and every other type takes its minute from GetMinute.
            if (Configuration.SportType == SportType.Football)
            {
                switch (matchEvent.Type)
                {
                    case MatchEventType.SecondHalfStarted:
                        // SecondHalfStarted is stamped one minute past a half's length, because at
                        // that moment EndOfHalf has just been reset and GetMinute would give the
                        // wrong half's value. For example, Duration 2100 gives 35 + 1 = 36.
                        // Minutes is the component part of the TimeSpan, from 0 to 59.
                        matchEvent.Minute = new TimeSpan(0, 0, Match.Duration).Minutes + 1;
                        break;
                    default:
                        matchEvent.Minute = GetMinute();
                        break;
                }
            }
            else
            {
                if (matchEvent.Type == MatchEventType.SecondHalfStarted)
                {
                    matchEvent.Minute = new TimeSpan(0, 0, Match.Duration).Minutes + 1;
                }
                else
                {
                    matchEvent.Minute = GetMinute();
                }
            }

            // Same null-and-back swap as in OnDeleteEventCommand, so a binding sees a property
            // change even though the list reference stays the same.
            var tempList = MatchEvents;
            MatchEvents = null;            
            tempList.Insert(offset, matchEvent);
            MatchEvents = tempList;
        }

        /// <summary>
        /// type selects the card: 0 is green, 1 yellow and 2 red, and any other value leaves Type
        /// at its default. opponent chooses the Against types, otherwise the Ahead ones. The
        /// player's id goes into SecondaryEventId, and PayLoad is the id and the name joined by a
        /// pipe. The Unknown entry from LoadCardPlayers therefore gives a PayLoad of -1| followed
        /// by its name.
        /// </summary>
        public void AddCardEvent(bool opponent, Player player, int type)
        {
            var matchEvent = new MatchEvent {SecondaryEventId = player.Id, PayLoad = player.Id + "|" + player.Name};

            if (opponent)
            {
                #region Cards Against

                switch (type)
                {
                    case 0:
                        matchEvent.Type = MatchEventType.GreenCardAgainst;
                        break;
                    case 1:
                        matchEvent.Type = MatchEventType.YellowCardAgainst;
                        break;
                    case 2:
                        matchEvent.Type = MatchEventType.RedCardAgainst;
                        break;
                }

                #endregion
            }
            else
            {
                #region Cards Ahead

                switch (type)
                {
                    case 0:
                        matchEvent.Type = MatchEventType.GreenCardAhead;
                        break;
                    case 1:
                        matchEvent.Type = MatchEventType.YellowCardAhead;
                        break;
                    case 2:
                        matchEvent.Type = MatchEventType.RedCardAhead;
                        break;
                }

                #endregion
            }

            AddEvent(matchEvent);
        }

        /// <summary>
        /// Counts the goal and logs it. For a goal by the own team it then asks whether an assist
        /// should be added and returns the answer, while an opponent goal returns false without a
        /// dialog. PayLoad is type, player id and player name joined by pipes, so type 1 with
        /// player Id 7 starts with 1|7|.
        /// </summary>
        public async Task<bool> AddGoalEvent(bool opponent, Player player, int type)
        {
            var matchEvent = new MatchEvent {SecondaryEventId = player.Id, PayLoad = type + "|" + player.Id + "|" + player.Name};

            if (opponent)
            {
                matchEvent.Type = MatchEventType.GoalAgainst;
                GoalsAgainst++;
            }
            else
            {
                matchEvent.Type = MatchEventType.GoalAhead;
                GoalsAhead++;                
            }

            AddEvent(matchEvent);

            if (opponent)
            {
                return false;
            }

            // The dialog uses ConfirmAssistText as its message and AssistText as its title, with
            // localized Yes and No buttons.
            return await UserDialogs.Instance.ConfirmAsync(ConfirmAssistText, AssistText, _textService.GetLocalizedText("Yes"), _textService.GetLocalizedText("No"));
        }

        /// <summary>
        /// Logs the starting line-up as a MatchStarted event when the line-up widget reports enough
        /// players, then starts the weather lookup in either case. PayLoad is the formation name,
        /// the first lined-up player, then the defence, midfield and attack players, each part
        /// followed by a pipe and the names within a part separated by a comma and a space.
        /// </summary>
        public void AddMatchStartEvent()
        {
            if (PlayMatchViewModel.PlayMatchTacticsViewModel.MatchLineUpWidgetViewModel.EnoughPlayers)
            {
                var payload = PlayMatchViewModel.PlayMatchTacticsViewModel.MatchLineUpWidgetViewModel.SelectedFormation.Name + "|";
                // LinedUp is read in order. Index 0 comes first, then the defence, midfield and
                // attack players, each group as large as the sum of its line counts above zero. LinedUp
                // must hold at least 1 + all those counts.
                payload += PlayMatchViewModel.PlayMatchTacticsViewModel.MatchLineUpWidgetViewModel.LinedUp[0].Name + "|";

                // index carries on through all three groups, so each group starts where the
                // previous one ended. For a formation with 4 defenders, 4 midfielders and 2
                // attackers, the defence is indices 1 to 4, the midfield 5 to 8 and the attack 9
                // to 10.
                var index = 1;
                var count = PlayMatchViewModel.PlayMatchTacticsViewModel.MatchLineUpWidgetViewModel.SelectedFormation.NrOfPlayersDefenceLine1 +
                            PlayMatchViewModel.PlayMatchTacticsViewModel.MatchLineUpWidgetViewModel.SelectedFormation.NrOfPlayersDefenceLine2 +
                            PlayMatchViewModel.PlayMatchTacticsViewModel.MatchLineUpWidgetViewModel.SelectedFormation.NrOfPlayersDefenceLine3;
                var toIndex = index + count;

                // Each group needs at least one player, because the trailing comma and space are
                // cut off by length and an empty line has no characters to cut.
                var line = string.Empty;

                for (; index < toIndex; index++)
                {
                    line += PlayMatchViewModel.PlayMatchTacticsViewModel.MatchLineUpWidgetViewModel.LinedUp[index].Name + ", ";
                }

                // Remove last two charachters
                line = line.Remove(line.Length - 2);

                payload += line + "|";

                // Only the second midfield line is clamped with Math.Max, so a negative count
                // there counts as zero while the other lines are added as they are.
                count = PlayMatchViewModel.PlayMatchTacticsViewModel.MatchLineUpWidgetViewModel.SelectedFormation.NrOfPlayersMidfieldLine1 +
                        Math.Max(0, PlayMatchViewModel.PlayMatchTacticsViewModel.MatchLineUpWidgetViewModel.SelectedFormation.NrOfPlayersMidfieldLine2) +
                        PlayMatchViewModel.PlayMatchTacticsViewModel.MatchLineUpWidgetViewModel.SelectedFormation.NrOfPlayersMidfieldLine3;

                toIndex = index + count;

                line = string.Empty;

                for (; index < toIndex; index++)
                {
                    line += PlayMatchViewModel.PlayMatchTacticsViewModel.MatchLineUpWidgetViewModel.LinedUp[index].Name + ", ";
                }

                // Remove last two charachters
                line = line.Remove(line.Length - 2);

                payload += line + "|";

                count = PlayMatchViewModel.PlayMatchTacticsViewModel.MatchLineUpWidgetViewModel.SelectedFormation.NrOfPlayersAttackLine1 +
                        PlayMatchViewModel.PlayMatchTacticsViewModel.MatchLineUpWidgetViewModel.SelectedFormation.NrOfPlayersAttackLine2 +
                        PlayMatchViewModel.PlayMatchTacticsViewModel.MatchLineUpWidgetViewModel.SelectedFormation.NrOfPlayersAttackLine3;

                toIndex = index + count;

                line = string.Empty;

                for (; index < toIndex; index++)
                {
                    line += PlayMatchViewModel.PlayMatchTacticsViewModel.MatchLineUpWidgetViewModel.LinedUp[index].Name + ", ";
                }

                // Remove last two charachters
                line = line.Remove(line.Length - 2);

                payload += line + "|";

                // The formation's id goes into SecondaryEventId, just as the new formation's id
                // does in OnFormationChanged.
                AddEvent(new MatchEvent
                {
                    Type = MatchEventType.MatchStarted,
                    PayLoad = payload,
                    SecondaryEventId = PlayMatchViewModel.PlayMatchTacticsViewModel.MatchLineUpWidgetViewModel.SelectedFormation.Id
                });
            }

            // The weather lookup runs even when no line-up event was logged.
            GetWeather();
        }

        /// <summary>
        /// Async void, so AddMatchStartEvent and StartHalf carry on without waiting. The weather
        /// event is inserted at the top whenever the lookup completes, with the minute GetMinute
        /// gives at that time.
        /// </summary>
        private async void GetWeather()
        {
            Weather result = null;
            var weatherService = Mvx.Resolve<IWeatherService>();

            // Match on own grounds
            if (Match.HomeMatch)
            {
                // For a home match the location is the own team's city and country, otherwise the
                // opponent's.
                var teamService = Mvx.Resolve<ITeamService>();
                var team = teamService.GetTeam();

                result = await weatherService.GetCurrentWeather(team.City, team.Country);
            }
            else
            {
                result = await weatherService.GetCurrentWeather(Match.Opponent.City, Match.Opponent.Country);
            }

            // A null result adds no event. PayLoad is the weather type as an integer and the
            // TempKelvin value, joined by a pipe.
            if (result != null)
            {
                AddEvent(new MatchEvent
                {
                    Type = MatchEventType.Weather,
                    PayLoad = Convert.ToString((int)result.Type) + "|" + result.TempKelvin
                });
            }
        }

        /// <summary>
        /// Each one-tap command logs an event of its own type carrying only the time, match id and
        /// minute that AddEvent stamps, and PayLoad stays unset.
        /// </summary>
        private void OnPenaltyCornerAheadCommand()
        {
            AddEvent(new MatchEvent {Type = MatchEventType.PenaltyCornerAhead});            
        }

        private void OnPenaltyCornerAgainstCommand()
        {
            AddEvent(new MatchEvent { Type = MatchEventType.PenaltyCornerAgainst }); 
        }

        private void OnPenaltyAheadCommand()
        {
            AddEvent(new MatchEvent { Type = MatchEventType.PenaltyAhead }); 
        }

        private void OnPenaltyAgainstCommand()
        {
            AddEvent(new MatchEvent { Type = MatchEventType.PenaltyAgainst }); 
        }

        private void OnFoulAheadCommand()
        {
            AddEvent(new MatchEvent { Type = MatchEventType.FoulAhead }); 
        }

        private void OnFoulAgainstCommand()
        {
            AddEvent(new MatchEvent { Type = MatchEventType.FoulAgainst }); 
        }

        private void OnCornerAheadCommand()
        {
            AddEvent(new MatchEvent { Type = MatchEventType.CornerAhead }); 
        }

        private void OnCornerAgainstCommand()
        {
            AddEvent(new MatchEvent { Type = MatchEventType.CornerAgainst }); 
        }



        #endregion

        /// <summary>
        /// Converts the time left in the half into a match minute. Before kick-off it returns 1, at
        /// half time the first half's length in whole minutes, and -1 for any other status, such as
        /// Finished. Duration is in seconds and is divided by 60 with integer division, so 2130
        /// gives 35.
        /// </summary>
        public int GetMinute()
        {
            var timeSpan = EndOfHalf - DateTime.Now;

            if (Status == MatchStatus.Planned)
            {
                return 1;
            }

            if (Status == MatchStatus.FirstHalf)
            {
                // For example, Duration 2100 with 20 minutes 30 seconds left gives 35 - 20 = 15.
                // Once EndOfHalf has passed, Minutes turns negative, so being 2 minutes 10 seconds
                // over gives 35 + 2 = 37.
                return (Match.Duration / 60) - timeSpan.Minutes;
            }

            if (Status == MatchStatus.SecondHalf)
            {
                // The second half counts on from the first: Duration 2100 with 10 minutes 30
                // seconds left gives 70 - 10 = 60.
                return (Match.Duration / 60 * 2) - timeSpan.Minutes;
            }

            if (Status == MatchStatus.HalfTime)
            {
                return Match.Duration / 60;
            }

            return -1;
        }

        /// <summary>
        /// Builds a new list on each call, headed by an Unknown entry with Id -1. For the opponent
        /// it adds numbered entries NR 1 to NR 99, each with an Id equal to its number. For the own
        /// team it adds the match's players from the match play service.
        /// </summary>
        public void LoadCardPlayers(bool opponent)
        {
            CardPlayers = new List<Player>();
            CardPlayers.Add(new Player {Id = -1, Name = _textService.GetLocalizedText("Unknown")});

            if (opponent)
            {
                for (var i = 1; i < 100; i++)
                {
                    CardPlayers.Add(new Player {Name = "NR " + i, Id = i});
                }
            }
            else
            {
                var matchPlayService = Mvx.Resolve<IMatchPlayService>();
                var matchPlayers = matchPlayService.GetMatchPlayers(Match);

                foreach (var matchPlayer in matchPlayers)
                {
                    CardPlayers.Add(matchPlayer.Player);
                }
            }
        }

        /// <summary>
        /// Builds the goal scorer list in the same way as LoadCardPlayers.
        /// </summary>
        public void LoadGoalPlayers(bool opponent)
        {
            GoalPlayers = new List<Player>();
            GoalPlayers.Add(new Player {Id = -1, Name = _textService.GetLocalizedText("Unknown")});

            if (opponent)
            {
                for (var i = 1; i < 100; i++)
                {
                    GoalPlayers.Add(new Player {Name = "NR " + i, Id = i});
                }
            }
            else
            {
                var matchPlayService = Mvx.Resolve<IMatchPlayService>();
                var matchPlayers = matchPlayService.GetMatchPlayers(Match);

                foreach (var matchPlayer in matchPlayers)
                {
                    GoalPlayers.Add(matchPlayer.Player);
                }
            }
        }

        /// <summary>
        /// Does nothing if StartHalf has not yet created a timer.
        /// </summary>
        public void CancelTimer()
        {
            if (_timer != null)
            {
                _timer.Cancel();
                _timer.Dispose();
            }
        }

        public string GoalText
        {
            get { return _goalText; }
            set
            {
                if (string.Equals(_goalText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _goalText = value;
                RaisePropertyChanged(() => GoalText);
            }
        }

        public string PenaltyText
        {
            get { return _penaltyText; }
            set
            {
                if (string.Equals(_penaltyText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _penaltyText = value;
                RaisePropertyChanged(() => PenaltyText);
            }
        }

        public string PenaltyCornerText
        {
            get { return _penaltyCornerText; }
            set
            {
                if (string.Equals(_penaltyCornerText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _penaltyCornerText = value;
                RaisePropertyChanged(() => PenaltyCornerText);
            }
        }

        public string CornerText
        {
            get { return _cornerText; }
            set
            {
                if (string.Equals(_cornerText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _cornerText = value;
                RaisePropertyChanged(() => CornerText);
            }
        }

        public string CardText
        {
            get { return _cardText; }
            set
            {
                if (string.Equals(_cardText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _cardText = value;
                RaisePropertyChanged(() => CardText);
            }
        }

        public string FoulText
        {
            get { return _foulText; }
            set
            {
                if (string.Equals(_foulText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _foulText = value;
                RaisePropertyChanged(() => FoulText);
            }
        }

        private string StartMatchText
        {
            get { return _startMatchText; }
            set
            {
                if (string.Equals(_startMatchText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _startMatchText = value;
                RaisePropertyChanged(() => StartMatchText);
            }
        }

        private string ResumeMatchText
        {
            get { return _resumeMatchText; }
            set
            {
                if (string.Equals(_resumeMatchText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _resumeMatchText = value;
                RaisePropertyChanged(() => ResumeMatchText);
            }
        }

        private string EndHalfText
        {
            get { return _endHalfText; }
            set
            {
                if (string.Equals(_endHalfText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _endHalfText = value;
                RaisePropertyChanged(() => EndHalfText);
            }
        }

        private string EndMatchText
        {
            get { return _endMatchText; }
            set
            {
                if (string.Equals(_endMatchText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _endMatchText = value;
                RaisePropertyChanged(() => EndMatchText);
            }
        }

        /// <summary>
        /// Backing fields for the bound properties. Each setter compares the new value with the
        /// stored one and raises PropertyChanged only when it changes, with strings compared
        /// ordinally.
        /// </summary>
        private bool _isHockeyMatch;
        private PlayMatchViewModel _playMatchViewModel;
        private Models.Match _match;
        private bool _inputControlsEnabled;
        private bool _timerIsRunning;
        private bool _halfCanBeEnded;
        private int _goalsAhead;
        private int _goalsAgainst;
        private string _homeTeamName;
        private string _awayTeamName;
        private string _timerText;
        private ICommand _penaltyCornerAgainstCommand;
        private ICommand _penaltyCornerAheadCommand;
        private ICommand _penaltyAgainstCommand;
        private ICommand _penaltyAheadCommand;
        private ICommand _cornerAheadCommand;
        private ICommand _cornerAgainstCommand;
        private ICommand _foulAgainstCommand;
        private ICommand _foulAheadCommand;
        private ICommand _deleteEventCommand;
        private MatchStatus _matchStatus;
        private List<Player> _cardPlayers;
        private List<Player> _goalPlayers;
        private bool _cardPlayersListVisible;
        private bool _goalPlayersListVisible;
        private string _deleteGoalText;
        private string _deleteCardText;
        private string _deleteCornerText;
        private string _deletePenaltyText;
        private string _deleteAssistText;
        private string _deleteFoulText;
        private string _greenCardText;
        private string _yellowCardText;
        private string _redCardText;
        private string _selectCardText;
        private string _selectGoalText;
        private string _fieldGoalText;
        private string _assistText;
        private string _confirmAssistText;
        private string _selectAssistText;
        private string _savingText;
        private DateTime _endOfHalf;
        private bool _timeIsPaused;
        private DateTime _pauseStarted;
        private List<MatchEvent> _matchEvents;
        private string _goalText;
        private string _penaltyText;
        private string _penaltyCornerText;
        private string _cornerText;
        private string _cardText;
        private string _foulText;
        private string _startMatchText;
        private string _resumeMatchText;
        private string _endHalfText;
        private string _endMatchText;
    }
}
