/*
 * Starting the app with an empty database and a legacy SQLite file named "data" beside it must run
 * the upgrade while the first-run wizard opens. The first test writes a small legacy database and
 * starts the app. It then checks that the file is gone, that a "databu.sql" file exists in its
 * place, and that each new table holds the converted rows. It also checks the analytics events and
 * that the progress dialog has closed. The second test writes a file that is not a database and
 * expects a failure event and one error report. The tracker and report lists are static, so they
 * are cleared before each start.
 */
using System;
using System.IO;
using System.Linq;
using Acr.UserDialogs;
using Android.Gms.Analytics;
using Cirrious.CrossCore;
using SQLite.Net.Interop;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Models;
using VelmeRex.Core.Models.Legacy;
using VelmeRex.Core.ViewModels.FirstRun;
using Xunit;

namespace VelmeRex.Tests
{
    /// <summary>
    /// Tests in the same xUnit collection never run in parallel, so they can share the app fixture
    /// and the static lists.
    /// </summary>
    [Collection("App")]
    public class UpgradeTests
    {
        private readonly AppFixture _app;

        public UpgradeTests(AppFixture app) { _app = app; }

        /// <summary>The start shows the wizard; FirstRunStep1View.OnStart upgrades the legacy file, and the start runs until that is done.</summary>
        [Fact]
        public void TheFirstScreenCopiesTheLegacyFileIntoTheNewTables()
        {
            AppFixture.EmptyDatabase();
            ClearRecords();
            var legacy = WriteLegacyFile();
            Assert.IsType<FirstRunStep1ViewModel>(_app.Start());

            // The upgrade removes the legacy file once it has been copied.
            Assert.False(File.Exists(legacy));
            Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(legacy), "databu.sql")));
            var db = DatabaseHelper.Instance.Connection;
            // Ids, match ids and minutes carry over unchanged, and Remark becomes Text.
            Assert.Equal(new[] { "2 5 12 Good press", "7 6 40 Tired" }, db.Table<Note>().ToList().Select(n => $"{n.Id} {n.MatchId} {n.Minute} {n.Text}"));
            Assert.Equal(new[] { "4 Eagles", "9 Falcons" }, db.Table<Opponent>().ToList().Select(o => $"{o.Id} {o.TeamName}"));
            // Nr "7" becomes 7, and the empty Nr becomes 0. The Striker and Goalie flags become
            // IsStriker and IsGoalie.
            Assert.Equal(new[] { "3 Anna 7 True False", "8 Bea 0 False True" }, db.Table<Player>().ToList().Select(p => $"{p.Id} {p.Name} {p.Number} {p.IsStriker} {p.IsGoalie}"));
            // AwayMatch true turns into HomeMatch False, OponentId becomes OpponentId, and
            // HalfDuration is stored as Duration.
            Assert.Equal(new[] { "5 False 9 Finished 35", "6 True 4 Planned 30" }, db.Table<Match>().ToList().Select(m => $"{m.Id} {m.HomeMatch} {m.OpponentId} {m.MatchStatus} {m.Duration}"));
            // Match 5 takes its two presence rows: the absent player becomes NotPresent and the
            // present one Base. Match 6 had no presence rows, yet both players are listed as Base.
            // The rows are sorted because the table order is not asserted.
            Assert.Equal(new[] { "5 3 Base", "5 8 NotPresent", "6 3 Base", "6 8 Base" },
                db.Table<MatchPlayer>().ToList().Select(p => $"{p.MatchId} {p.PlayerId} {p.MatchPlayerStatus}").OrderBy(s => s));
            // "&t" is the hit type and "&ea" the event action in the Analytics hit fields. Only
            // event hits are compared, in the order they were sent.
            Assert.Equal(new[] { "UpgradeStarted", "UpgradeCompleted" }, Tracker.Hits.Where(h => h["&t"] == "event").Select(h => h["&ea"]));
            // Exactly one progress dialog must have been shown, and it must be hidden again by the
            // time Start returns.
            var loading = RecordingUserDialogs.Shown.OfType<IProgressDialog>().Single();
            Assert.False(loading.IsShowing);
        }

        [Fact]
        public void AFileThatIsNoDatabaseTracksUpgradeFailedAndReportsIt()
        {
            AppFixture.EmptyDatabase();
            ClearRecords();
            // 4096 characters of 'x' carry no SQLite header, so opening the file as a database
            // fails.
            File.WriteAllText(LegacyPath, new string('x', 4096));

            Assert.IsType<FirstRunStep1ViewModel>(_app.Start());

            Assert.Equal(new[] { "UpgradeFailed" }, Tracker.Hits.Where(h => h["&t"] == "event").Select(h => h["&ea"]));
            // Assert.Single both checks that there is exactly one report and returns it. Its Value
            // is the severity.
            Assert.Equal(Xamarin.Insights.Severity.Error, Assert.Single(Xamarin.Insights.Reports).Value);
        }

        /// <summary>The legacy file "data" beside the database.</summary>
        private static string LegacyPath => Path.Combine(Path.GetDirectoryName(DatabaseHelper.Instance.Connection.DatabasePath), "data");

        private static void ClearRecords()
        {
            // Each list is cleared under a lock on the list itself, matching any other code that
            // locks the same object.
            lock (Tracker.Hits) Tracker.Hits.Clear();
            lock (Xamarin.Insights.Reports) Xamarin.Insights.Reports.Clear();
        }

        /// <summary>The legacy file "data" beside the database: two rows of each legacy table, one absent presence.</summary>
        private static string WriteLegacyFile()
        {
            var path = LegacyPath;
            // The using block disposes the connection, so the file is closed before the app opens
            // it.
            using (var legacy = new SQLite.Net.SQLiteConnection(Mvx.Resolve<ISQLitePlatform>(), path))
            {
                legacy.CreateTable<LegacyMatchRemark>();
                legacy.CreateTable<LegacyOpponent>();
                legacy.CreateTable<LegacyMatch>();
                legacy.CreateTable<LegacyPlayer>();
                legacy.CreateTable<LegacyPresence>();
                legacy.InsertOrReplace(new LegacyOpponent { Id = 4, Name = "Eagles" });
                legacy.InsertOrReplace(new LegacyOpponent { Id = 9, Name = "Falcons" });
                legacy.InsertOrReplace(new LegacyPlayer { Id = 3, Name = "Anna", Nr = "7", Striker = true });
                // The empty Nr checks how a blank number is converted: it is expected as 0.
                legacy.InsertOrReplace(new LegacyPlayer { Id = 8, Name = "Bea", Nr = "", Goalie = true });
                legacy.InsertOrReplace(new LegacyMatch { Id = 5, AwayMatch = true, OponentId = 9, HalfDuration = 35, MatchStatus = (MatchStatus)3, Scheduled = new DateTime(2015, 3, 1) });
                legacy.InsertOrReplace(new LegacyMatch { Id = 6, OponentId = 4, HalfDuration = 30, MatchStatus = (MatchStatus)1, Scheduled = new DateTime(2015, 3, 8) });
                legacy.InsertOrReplace(new LegacyMatchRemark { Id = 2, MatchId = 5, Minute = 12, Remark = "Good press" });
                legacy.InsertOrReplace(new LegacyMatchRemark { Id = 7, MatchId = 6, Minute = 40, Remark = "Tired" });
                // Presence rows exist only for match 5, which is what lets match 6 show the result
                // for a match with none.
                legacy.InsertOrReplace(new LegacyPresence { Id = 1, MatchId = 5, PlayerId = 8, Present = false });
                legacy.InsertOrReplace(new LegacyPresence { Id = 2, MatchId = 5, PlayerId = 3, Present = true });
            }
            return path;
        }
    }
}
