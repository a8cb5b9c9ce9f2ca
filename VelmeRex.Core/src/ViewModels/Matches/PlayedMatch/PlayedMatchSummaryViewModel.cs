/*
 * Builds the post-match summary for one played match: counters, goal and card lists, a result line
 * and the text of a match e-mail. The constructor resolves the text, match and match-play services
 * from the Mvx container and fills every localized label, so the labels exist before any match
 * data does. Match must be assigned before LoadData or any mail method runs, because each of them
 * passes it to the services. LoadData fills the bound counters, lists, flags and MatchDescription.
 * GetMailSubject and GetMailBody build HTML-flavoured mail text through GetMailEvents and
 * GetMatchRemarks, which query the services again instead of reusing what LoadData loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;
using VelmeRex.Core.Converters;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Models;
using VelmeRex.Core.Services.MatchPlayService;
using VelmeRex.Core.Services.MatchService;
using VelmeRex.Core.Services.NativeResolver;
using VelmeRex.Core.Services.Notes;
using VelmeRex.Core.Services.TextService;
using VelmeRex.Core.ViewModels.Base;

namespace VelmeRex.Core.ViewModels.Matches.PlayedMatch
{
    /// <summary>
    /// Every property setter below returns early when the value is unchanged, so PropertyChanged
    /// fires only on a real change.
    /// </summary>
    public class PlayedMatchSummaryViewModel : BaseViewModel
    {
        readonly IMatchPlayService _matchPlayService;
        readonly IMatchService _matchService;
        readonly ITextService _textService;

        private Match _match;
        /// <summary>
        /// Maps a section title to its events and is rebuilt on each LoadData call. It holds a
        /// Goals entry and a Cards entry only when those lists are non-empty, with Goals added
        /// first. Being a field, it raises no change notification.
        /// </summary>
        public Dictionary<string, List<MatchEvent>> SummaryOverview;

        public PlayedMatchSummaryViewModel()
        {
            // The text service is resolved first because both the Title assignment and LoadText
            // read it.
            _textService = Mvx.Resolve<ITextService>();
            Title = _textService.GetLocalizedText("Summary");
            _matchService = Mvx.Resolve<IMatchService>();
            _matchPlayService = Mvx.Resolve<IMatchPlayService>();


            // Labels are loaded here, so they do not depend on Match having been set.
            LoadText();

        }

        public Match Match
        {
            get { return _match;}
            set
            {
                // Matches are compared by reference, so assigning the same instance again raises
                // no notification.
                if (_match == value)
                    return;
                _match = value;
                RaisePropertyChanged("Match");
            }
        }

        private string _matchDescription;

        public string MatchDescription
        {
            get { return _matchDescription; }
            set
            {
                if (string.Equals(_matchDescription, value))
                    return;
                _matchDescription = value;
                RaisePropertyChanged("MatchDescription");
            }
        }      

        private int _scoreAhead;

        public int ScoreAhead
        {
            get { return _scoreAhead; }
            set
            {
                if (_scoreAhead == value)
                    return;
                _scoreAhead = value;
                RaisePropertyChanged("ScoreAhead");
            }
        }

        private int _scoreAgainst;

        public int ScoreAgainst
        {
            get { return _scoreAgainst; }
            set
            {
                if (_scoreAgainst == value)
                    return;
                _scoreAgainst = value;
                RaisePropertyChanged("ScoreAgainst");
            }
        }

        private int _cornersAhead;

        public int CornersAhead
        {
            get { return _cornersAhead; }
            set
            {
                if (_cornersAhead == value)
                    return;
                _cornersAhead = value;
                RaisePropertyChanged("CornersAhead");
            }
        }

        private int _cornersAgainst;

        public int CornersAgainst
        {
            get { return _cornersAgainst; }
            set
            {
                if (_cornersAgainst == value)
                    return;
                _cornersAgainst = value;
                RaisePropertyChanged("CornersAgainst");
            }
        }

        private int _penaltiesAhead;

        public int PenaltiesAhead
        {
            get { return _penaltiesAhead; }
            set
            {
                if (_penaltiesAhead == value)
                    return;
                _penaltiesAhead = value;
                RaisePropertyChanged("PenaltiesAhead");
            }
        }

        private int _penaltiesAgainst;

        public int PenaltiesAgainst
        {
            get { return _penaltiesAgainst; }
            set
            {
                if (_penaltiesAgainst == value)
                    return;
                _penaltiesAgainst = value;
                RaisePropertyChanged("PenaltiesAgainst");
            }
        }

        private string _cardsText;
        public string CardsText
        {
            get { return _cardsText; }
            set
            {
                if (string.Equals(_cardsText, value))
                    return;
                _cardsText = value;
                RaisePropertyChanged("CardsText");
            }
        }


        private string _goalsText;
        public string GoalsText
        {
            get { return _goalsText; }
            set
            {
                if (string.Equals(_goalsText, value))
                    return;
                _goalsText = value;
                RaisePropertyChanged("GoalsText");
            }
        }

        private string _winText;
        public string WinText
        {
            get { return _winText; }
            set
            {
                if (string.Equals(_winText, value))
                    return;
                _winText = value;
                RaisePropertyChanged("WinText");
            }
        }

        private string _drawText;
        public string DrawText
        {
            get { return _drawText; }
            set
            {
                if (string.Equals(_drawText, value))
                    return;
                _drawText = value;
                RaisePropertyChanged("DrawText");
            }
        }

        private string _lossText;
        public string LossText
        {
            get { return _lossText; }
            set
            {
                if (string.Equals(_lossText, value))
                    return;
                _lossText = value;
                RaisePropertyChanged("LossText");
            }
        }


        private string _penaltiesText;
        public string PenaltiesText
        {
            get { return _penaltiesText; }
            set
            {
                if (string.Equals(_penaltiesText, value))
                    return;
                _penaltiesText = value;
                RaisePropertyChanged("PenaltiesText");
            }
        }
        private string _cornersText;
        public string CornersText
        {
            get { return _cornersText; }
            set
            {
                if (string.Equals(_cornersText, value))
                    return;
                _cornersText = value;
                RaisePropertyChanged("CornersText");
            }
        }


        private string _mailText;
        public string MailText
        {
            get { return _mailText; }
            set
            {
                if (string.Equals(_mailText, value))
                    return;
                _mailText = value;
                RaisePropertyChanged("MailText");
            }
        }


        bool _noGoals = false;
        public bool NoGoals
        {
            get { return _noGoals; }
            set
            {
                if (_noGoals == value)
                    return;
                _noGoals = value;
                RaisePropertyChanged("NoGoals");
            }
        }

        bool _noCards = false;
        public bool NoCards
        {
            get { return _noCards; }
            set
            {
                if (_noCards == value)
                    return;
                _noCards = value;
                RaisePropertyChanged("NoCards");
            }
        }

        private string _noGoalsText;
        public string NoGoalsText
        {
            get { return _noGoalsText; }
            set
            {
                if (_noGoalsText == value)
                    return;
                _noGoalsText = value;
                RaisePropertyChanged("NoGoalsText");
            }
        }

        private string _noCardsText;
        public string NoCardsText
        {
            get { return _noCardsText; }
            set
            {
                if (_noCardsText == value)
                    return;
                _noCardsText = value;
                RaisePropertyChanged("NoCardsText");
            }
        }

        private List<MatchEvent> _goals;

        public List<MatchEvent> Goals
        {
            get { return _goals; }
            set
            {
                // Lists are compared by reference, so replacing the list raises Goals but adding
                // items to the current list does not.
                if (_goals == value)
                    return;
                _goals = value;
                RaisePropertyChanged("Goals");
            }
        }

        private List<MatchEvent> _cards;

        public List<MatchEvent> Cards
        {
            get { return _cards; }
            set
            {
                if (_cards == value)
                    return;
                _cards = value;
                RaisePropertyChanged("Cards");
            }
        }

        /// <summary>
        /// Tracks the email match.
        /// </summary>
        public void TrackEmailMatch()
        {
            var parameters = new Dictionary<string, string>();
            parameters.Add("Match", Match.FormattedTitle);
            
            Mvx.Resolve<INativeResolverService>().TrackEvent("EmailMatch", string.Empty);
        }

        /// <summary>
        /// Fills every label from the text service. Only PenaltiesText depends on the sport:
        /// FieldHockey uses the hockey key and every other sport uses the football key. CornersText
        /// gets the same key in both branches.
        /// </summary>
        private void LoadText()
        {
            CardsText = _textService.GetLocalizedText("Cards");
            GoalsText = _textService.GetLocalizedText("Goals");
            NoCardsText = _textService.GetLocalizedText("NoCardsGiven");
            NoGoalsText = _textService.GetLocalizedText("NoGoalsScored");
            WinText = _textService.GetLocalizedText("Win");
            DrawText = _textService.GetLocalizedText("Draw");
            LossText = _textService.GetLocalizedText("Loss");
            MailText = _textService.GetLocalizedText("MailMatch");
            if (Configuration.SportType == SportType.FieldHockey)
            {
                CornersText = _textService.GetLocalizedText("PenaltyCorners");
                PenaltiesText = _textService.GetLocalizedText("HockeyPenalties");
            }
            else
            {
                CornersText = _textService.GetLocalizedText("PenaltyCorners");
                PenaltiesText = _textService.GetLocalizedText("FootballPenalties");

            }

        }

        public void LoadData()
        {
            // The match-play events feed only the penalty and corner counters; goals, cards and
            // scores come from the match service.
            var events = _matchPlayService.GetMatchEvents(Match);

            PenaltiesAhead = events.Count(x => x.Type == MatchEventType.PenaltyAhead);
            PenaltiesAgainst = events.Count(x => x.Type == MatchEventType.PenaltyAgainst);

            // Only Football counts plain corners, and every other sport counts penalty corners.
            // For example, a hockey match with four PenaltyCornerAhead events gives CornersAhead
            // 4, whatever CornerAhead events exist.
            if (Configuration.SportType == SportType.Football)
            {
                CornersAhead = events.Count(x => x.Type == MatchEventType.CornerAhead);
                CornersAgainst = events.Count(x => x.Type == MatchEventType.CornerAgainst);
            }
            else
            {
                CornersAhead = events.Count(x => x.Type == MatchEventType.PenaltyCornerAhead);
                CornersAgainst = events.Count(x => x.Type == MatchEventType.PenaltyCornerAgainst);
            }

            // A fresh dictionary on each call keeps repeated loads from piling up entries.
            SummaryOverview = new Dictionary<string, List<MatchEvent>>();

            var goals = _matchService.GetGoalsForMatch(Match);
            //format payload
            if (Session.Instance.Platform == Platform.iOS)
            {
                // On iOS only, each goal's PayLoad is overwritten with its formatted description
                // before the list is published; other platforms receive the goals as returned.
                foreach (var goal in goals)
                {
                    goal.PayLoad = MatchEventConverter.Instance.FormattedGoalDescription(goal);
                }
            }
            // Assigned after formatting so bound views see the final PayLoad values.
            Goals = goals;

            var cards = _matchService.GetCardsForMatch(Match);
            //format payload
            if (Session.Instance.Platform == Platform.iOS)
            {
                foreach (var card in cards)
                {
                    // Same iOS-only treatment as the goals, using the card description format.
                    card.PayLoad = MatchEventConverter.Instance.FormattedCardDescription(card);
                }
            }
            Cards = cards;

            // Each flag is true exactly when its list is empty.
            NoGoals = Goals.Count == 0;
            NoCards = Cards.Count == 0;
            
            // Empty lists are left out of the overview, so a match without cards yields only a
            // Goals section.
            if (Goals.Count > 0)
            {
                SummaryOverview.Add(_textService.GetLocalizedText("Goals"), Goals);
            }
            if (Cards.Count > 0)
            {
                SummaryOverview.Add(_textService.GetLocalizedText("Cards"), Cards);
            }
          

            string exercise = _textService.GetLocalizedText("match_type_exercise");
            string competition = _textService.GetLocalizedText("match_type_competition");
            string cup = _textService.GetLocalizedText("match_type_cupe");

            string appendix;

            // Friendly maps to the exercise text, Cup to the cup text, and any other match type to
            // the competition text.
            if (Match.MatchType == MatchType.Friendly)
            {
                appendix = exercise;
            }
            else if (Match.MatchType == MatchType.Cup)
            {
                appendix = cup;
            }
            else
            {
                appendix = competition;
            }

            // The score comes from the match service's goal counts, not from the events counted
            // above.
            ScoreAhead = _matchService.GetGoalsAheadCountForMatch(Match);
            ScoreAgainst = _matchService.GetGoalsAgainstCountForMatch(Match);

            // The result defaults to DrawText. For example, 3 - 1 gives WinText, 1 - 3 gives
            // LossText and 2 - 2 stays DrawText.
            var result = DrawText;
            if (ScoreAhead > ScoreAgainst)
            {
                result = WinText;
            }
            else if (ScoreAhead < ScoreAgainst)
            {
                result = LossText;
            }

            // Produces three lines: the opponent name with the type text; the scheduled time as
            // day-month and 24-hour clock; then the score and result, such as " 3 - 1 " followed
            // by the win text. The leading space on the last line belongs to the string.
            MatchDescription = Match.Opponent.FormattedName + " " + appendix + Environment.NewLine + Match.Scheduled.ToString("dd-MM HH:mm") + Environment.NewLine + " " + ScoreAhead + " - " + ScoreAgainst + " " + result;
        }

        public string GetMailSubject()
        {
            // The subject is the localized "Match" label, a colon, a space and the match's
            // formatted title.
            return _textService.GetLocalizedText("Match") + ": " + Match.FormattedTitle;
        }

        public string GetMailBody()
        {
            // The template is filled by position: {0} formatted title, {1} score with result, {2}
            // event lines, {3} notes. Any placeholder above {3} in the template would make
            // string.Format throw.
            var template = _textService.GetLocalizedText("MatchMailTemplate");
            string score = string.Empty;
            var goalsAhead = _matchService.GetGoalsAheadCountForMatch(Match);
            var goalsAgainst = _matchService.GetGoalsAgainstCountForMatch(Match);

            // With 3 goals ahead and 1 against, the score is "(3 - 1) " plus the Win text. Win and
            // loss put own goals first; the draw branch puts goalsAgainst first, but both counts
            // are equal there, so the text is the same.
            if (goalsAhead > goalsAgainst)
            {
                score = "(" + goalsAhead + " - " + goalsAgainst + ") " + _textService.GetLocalizedText("Win"); 
            }
            else if (goalsAgainst > goalsAhead)
            {
                score = "(" + goalsAhead + " - " + goalsAgainst + ") " + _textService.GetLocalizedText("Loss");
            }
            else
            {
                score = "(" + goalsAgainst + " - " + goalsAhead + ") " + _textService.GetLocalizedText("Draw");
            }

            return string.Format(template, Match.FormattedTitle,score, GetMailEvents(), GetMatchRemarks());
        }

        /// <summary>
        /// Builds one HTML line per match event, each ending in &lt;br/&gt;, in the order the
        /// match-play service returns them.
        /// </summary>
        public string GetMailEvents()
        {
            //eventsBody
            var events = string.Empty;
            var matchPlayService = Mvx.Resolve<IMatchPlayService>();
            var matchEvents = matchPlayService.GetMatchEvents(Match);
            foreach (var me in matchEvents)
            {
                bool against = false;
                // The eight Against types listed mark the event as conceded. AssistAhead,
                // FoulAhead and every unlisted type leave against false, just like the default.
                switch (me.Type)
                {
                    case MatchEventType.GoalAgainst:
                    case MatchEventType.PenaltyCornerAgainst:
                    case MatchEventType.PenaltyAgainst:
                    case MatchEventType.GreenCardAgainst:
                    case MatchEventType.YellowCardAgainst:
                    case MatchEventType.RedCardAgainst:
                    case MatchEventType.CornerAgainst:
                    case MatchEventType.FoulAgainst:
                        against = true;
                        break;
                    case MatchEventType.AssistAhead:
                        break;
                    case MatchEventType.FoulAhead:
                        break;
                }

                if (against == false)
                {
                    // Own events read minute first, then description.
                    events = events + me.FormattedMinute + " " + me.Description + "<br/>";
                }
                else
                {
                    // Conceded events are pushed right by twenty non-breaking spaces and print the
                    // description before the minute, which sets them apart from own events in the
                    // HTML body.
                    var sb = new System.Text.StringBuilder();
                    for (int i = 0; i < 20; i++)
                    {
                        sb.Append("&nbsp;");
                    }
                    sb.Append(me.Description + " " + me.FormattedMinute + "<br/>");
                    events += sb;
                }
            }
            return events;
        }

        /// <summary>
        /// Writes each note as its minute, an apostrophe, a space and its text: minute 12 with text
        /// "Offside" gives "12' Offside&lt;br/&gt;". With no notes, the result is only the
        /// NoNotesSaved text.
        /// </summary>
        public string GetMatchRemarks()
        {
            //note
            var notes = string.Empty;
            var notesService = Mvx.Resolve<INotesService>();
            var matchNotes = notesService.GetNotes(Match);
            if (Enumerable.Any<Note>(matchNotes))
            {
                foreach (var note in matchNotes)
                {
                    notes = notes + note.Minute + "' " + note.Text + "<br/>";
                }
            }
            else
            {
                notes += _textService.GetLocalizedText("NoNotesSaved"); 
            }
            return notes;
        }
    }
}
