/*
 * Tests the played-match screen. Each test empties the database and seeds a team, opponents,
 * finished matches, events and notes through TestData. OpenPlayedMatch then walks the main screen,
 * the type list, the played list and the match action screen to the PlayedMatchViewModel. The
 * summary, match log and notes tabs are checked on their view models. MailReport presses the
 * summary's mail button and reads back the send intent the fixture records for the mail app, so
 * the tests can check the report's subject and HTML body.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Text;
using VelmeRex.Core.Models;
using VelmeRex.Core.ViewModels;
using VelmeRex.Core.ViewModels.Matches;
using VelmeRex.Core.ViewModels.Matches.PlayMatch;
using VelmeRex.Core.ViewModels.Matches.PlayedMatch;
using VelmeRex.Android.Views.Matches.PlayedMatch;
using Xunit;
using static VelmeRex.Tests.TestData;
using Resource = VelmeRex.Android.Resource;

namespace VelmeRex.Tests
{
    [Collection("App")]
    public class PlayedMatchTests
    {
        private readonly AppFixture _app;

        public PlayedMatchTests(AppFixture app) { _app = app; }

        /// <summary>Opens the played match as the user does: matches tab, the match type, the played list, the match, its results step.</summary>
        private PlayedMatchViewModel OpenPlayedMatch(MatchType type)
        {
            // Uses Start rather than StartWithTeam, because each test seeds its own team after
            // emptying the database.
            var main = Assert.IsType<MainViewModel>(_app.Start());
            // The type list, the played list and the results step run these commands through their bindings.
            AppFixture.OnMainThread(() => main.MatchTypeViewModel.TypeClickCommand.Execute(main.MatchTypeViewModel.Types.Single(t => t.MatchType == type)));
            // Single requires exactly one finished match of the type in the played list.
            var played = _app.Last<MatchesViewModel>().MatchesOldViewModel;
            AppFixture.OnMainThread(() => played.ItemClickCommand.Execute(played.Matches.Single()));
            var action = _app.Last<MatchActionViewModel>();
            // Step four is entered only after checking that it is enabled for this finished match.
            Assert.True(action.MatchFaseFourEnabled);
            AppFixture.OnMainThread(() => action.StepFourCommand.Execute());
            return _app.Last<PlayedMatchViewModel>();
        }

        /// <summary>Taps the mail button of the summary tab; returns the subject and text of the mail the mail app took.</summary>
        private static (string Subject, string Body) MailReport()
        {
            AppFixture.Tab<PlayedMatchSummaryView>("child1").FindViewById(Resource.Id.fab).PerformClick();
            // Lets the click's work finish before the list of other apps is read.
            ActivityHost.RunUntilIdle();
            var (app, mail) = ActivityHost.OtherApps.Last();
            Assert.Equal(("mail", Intent.ActionSend), (app, mail.Action));
            // The body comes back as spanned text. Its Text still holds the HTML tags the asserts
            // look for.
            return ((string)mail.Extras.Get(Intent.ExtraSubject), ((ISpanned)mail.Extras.Get(Intent.ExtraText)).Text);
        }

        [Fact]
        public void ReviewingAPlayedMatchShowsItsSummaryEventsAndNotesAndMailsTheReport()
        {
            AppFixture.EmptyDatabase();
            Team("Hurricanes");
            var jan = Player("Jan", 9);
            var kees = Player("Kees", 4);
            var match = Match(Opponent("Oranje Zwart", "H4"), true, MatchType.Competition, MatchStatus.Finished, new DateTime(2024, 3, 5, 14, 30, 0));
            Event(match, MatchEventType.FirstHalfStarted, 1);
            Event(match, MatchEventType.PenaltyCornerAhead, 9);
            // A goal with payload "1" is written as a penalty corner goal.
            Event(match, MatchEventType.GoalAhead, 10, jan, "1");
            Event(match, MatchEventType.YellowCardAhead, 20, kees);
            // With Unknown as the player, the against-goal description ends with nothing after the
            // colon.
            Event(match, MatchEventType.GoalAgainst, 30, Unknown);
            Event(match, MatchEventType.PenaltyCornerAgainst, 44);
            Event(match, MatchEventType.GoalAhead, 50, jan);
            Event(match, MatchEventType.PenaltyAgainst, 55);
            Event(match, MatchEventType.MatchEnded, 70);
            // A note at minute 12, shown as "12th minute" in the notes tab and as "12'" in the
            // mailed remarks.
            Note(match, 12, "Press higher");

            var played = OpenPlayedMatch(MatchType.Competition);
            Assert.Equal("Played match", played.Title);
            Assert.Equal(new[] { "Summary", "Match log", "Notes" }, new[] { played.PlayedMatchSummaryViewModel.Title, played.PlayedMatchEventsViewModel.Title, played.PlayedMatchNotesViewModel.Title });

            // The summary tab.
            var summary = played.PlayedMatchSummaryViewModel;
            // Two GoalAhead events and one GoalAgainst event give 2 - 1. Corners and penalties are
            // counted per side the same way.
            Assert.Equal((2, 1), (summary.ScoreAhead, summary.ScoreAgainst));
            Assert.Equal((1, 1), (summary.CornersAhead, summary.CornersAgainst));
            Assert.Equal((0, 1), (summary.PenaltiesAhead, summary.PenaltiesAgainst));
            Assert.Equal(new[] { "Goal for us: (penalty corner) Jan", "Goal against: ", "Goal for us: Jan" }, summary.Goals.Select(g => g.Description));
            Assert.Equal("Yellow card Kees", Assert.Single(summary.Cards).Description);
            // The overview keys hold only the sections that have entries.
            Assert.Equal(new[] { "Goals", "Cards" }, summary.SummaryOverview.Keys);
            Assert.False(summary.NoGoals || summary.NoCards);
            // Opponent and type, then day-month and time, then score and result, joined by
            // Environment.NewLine.
            Assert.Equal("Oranje Zwart H4 (competition)" + Environment.NewLine + "05-03 14:30" + Environment.NewLine + " 2 - 1 Win", summary.MatchDescription);

            // The match log and notes tabs.
            Assert.Equal("01' First half started (14:31)", played.PlayedMatchEventsViewModel.MatchEvents[0].FormattedMinute + " " + played.PlayedMatchEventsViewModel.MatchEvents[0].Description);
            Assert.Contains("Penalty stroke against", played.PlayedMatchEventsViewModel.MatchEvents.Select(e => e.Description));
            Assert.All(played.PlayedMatchEventsViewModel.MatchEvents, e => Assert.True(e.RenderLargeSize));
            Assert.False(played.PlayedMatchNotesViewModel.NoNotes);
            Assert.Equal("12th minute Press higher", played.PlayedMatchNotesViewModel.Notes.Select(n => n.FormattedMinute + " " + n.Text).Single());

            // The mail button of the summary: subject and HTML body.
            var (subject, body) = MailReport();
            // Pressing the mail button sends an analytics hit with action EmailMatch.
            Assert.Equal("EmailMatch", global::Android.Gms.Analytics.Tracker.Hits.Last()["&ea"]);
            Assert.Equal("Match: Hurricanes - Oranje Zwart H4", subject);
            // CRLF line endings are normalised to LF before the start and end of the body are
            // compared.
            Assert.StartsWith("<b>Hurricanes - Oranje Zwart H4</b><br/>\nResult: (2 - 1) Win<br/>", body.Replace("\r\n", "\n"));
            Assert.Contains("10' Goal for us: (penalty corner) Jan<br/>", body);
            // An against goal is indented by 20 non-breaking spaces and puts its minute after the
            // text.
            Assert.Contains(string.Concat(Enumerable.Repeat("&nbsp;", 20)) + "Goal against:  30'<br/>", body);
            Assert.EndsWith("<b>Remarks</b><br/>\n12' Press higher<br/>", body.Replace("\r\n", "\n"));

            // The back icon leaves the played match.
            AppFixture.TapNavigation();
            Assert.True(_app.Closed(played));
        }

        [Fact]
        public void ALostAwayMatchReadsAsALossAndAMatchWithNothingRecordedAsADrawWithTheEmptyTexts()
        {
            AppFixture.EmptyDatabase();
            Team("Hurricanes");
            var opponent = Opponent("Basko", "H3");
            // The false flag makes this an away match. The opponent comes first in the mail
            // subject, yet the summary still reads 1 - 2 Loss from the team's side.
            var lost = Match(opponent, false, MatchType.Friendly, MatchStatus.Finished, new DateTime(2024, 4, 6, 11, 0, 0));
            Event(lost, MatchEventType.GoalAgainst, 5, Unknown);
            Event(lost, MatchEventType.GoalAhead, 20, Player("Jan", 9));
            Event(lost, MatchEventType.GoalAgainst, 33, Unknown);
            // A competition match with no events or notes, which drives the empty texts below.
            Match(opponent, true, MatchType.Competition, MatchStatus.Finished, new DateTime(2024, 4, 13, 11, 0, 0));

            var summary = OpenPlayedMatch(MatchType.Friendly).PlayedMatchSummaryViewModel;
            Assert.EndsWith("(friendly)" + Environment.NewLine + "06-04 11:00" + Environment.NewLine + " 1 - 2 Loss", summary.MatchDescription);
            var (subject, body) = MailReport();
            Assert.Equal("Match: Basko H3 - Hurricanes", subject);
            Assert.Contains("Result: (1 - 2) Loss", body);

            // Opens the played match again from the main screen, this time for the competition
            // type.
            var played = OpenPlayedMatch(MatchType.Competition);
            summary = played.PlayedMatchSummaryViewModel;
            Assert.True(summary.NoGoals && summary.NoCards);
            Assert.Empty(summary.SummaryOverview);
            Assert.Equal(("No goals were scored.", "No cards were given."), (summary.NoGoalsText, summary.NoCardsText));
            Assert.EndsWith("(competition)" + Environment.NewLine + "13-04 11:00" + Environment.NewLine + " 0 - 0 Draw", summary.MatchDescription);
            Assert.True(played.PlayedMatchNotesViewModel.NoNotes);
            Assert.Equal("No notes were saved.", played.PlayedMatchNotesViewModel.NoNotesText);
            body = MailReport().Body;
            Assert.Contains("Result: (0 - 0) Draw", body);
            // With no notes, the report ends with the empty-notes text instead of a remarks
            // section.
            Assert.EndsWith("No notes were saved.", body);
        }

        [Fact]
        public void TheMatchLogWritesEachEventKindFromItsPayload()
        {
            AppFixture.EmptyDatabase();
            Team();
            var jan = Player("Jan", 9);
            var match = Match(Opponent("Nuenen", "H2"), true, MatchType.Competition, MatchStatus.Finished, new DateTime(2024, 3, 5, 14, 30, 0));
            // A goal with payload "2" is written as a penalty stroke goal.
            Event(match, MatchEventType.GoalAhead, 3, jan, "2");
            // A goal with no player reads just "Goal", and its payload text is not shown.
            Event(match, MatchEventType.GoalAhead, 4, payload: "no scorer");
            // A player object built in place with Id 12; the red card description shows its Name.
            Event(match, MatchEventType.RedCardAgainst, 6, new Player { Id = 12, Name = "NR 12" });
            Event(match, MatchEventType.GreenCardAhead, 7);
            Event(match, MatchEventType.HalfTime, 35);
            // The second half starting at minute 36 after a 14:30 start gives 15:06.
            Event(match, MatchEventType.SecondHalfStarted, 36);
            // This payload is split on "|" into formation, goalkeeper, defence, midfield and
            // attack. The empty last field adds nothing to the text.
            Event(match, MatchEventType.MatchStarted, 1, payload: "4-3-3|Alex|Ben, Carl|Dirk, Emil|Finn|");
            // The substitution payload lists the player coming on first and the player going off
            // second.
            Event(match, MatchEventType.SubstitudePlayer, 40, payload: "Jan|Kees");
            Event(match, MatchEventType.SwitchFormation, 41, payload: "3-4-3");
            Event(match, MatchEventType.Custom, 42, payload: "Rain delay");
            Event(match, MatchEventType.AssistAhead, 43, payload: "Kees");

            var events = OpenPlayedMatch(MatchType.Competition).PlayedMatchEventsViewModel;
            // The log keeps insert order here, not minute order: MatchStarted, at minute 1, comes
            // seventh.
            Assert.Equal(new[] {
                "Goal for us: (penalty stroke) Jan", "Goal", "Red card NR 12", "Green card ", "Half time", "Second half started (15:06)",
                "Match started in formation 4-3-3. Goalkeeper: Alex. Defence: Ben, Carl. Midfield: Dirk, Emil. Attack: Finn.",
                "Substitution: Jan on for Kees", "Formation changed to 3-4-3", "Rain delay", "Assist by Kees" },
                events.MatchEvents.Select(e => e.Description));
        }
    }
}
