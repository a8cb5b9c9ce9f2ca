/*
 * Seeds the local database with demonstration data, or empties it, doing the work on a thread-pool
 * thread behind two async entry points. FillAppWithTestData runs FillTestData, which calls
 * ClearTables, then FillTeam, then FillMatches. WipeDatabase runs ResetDatabase, which resets the
 * Team table and then calls ClearTables. All database access goes through the shared
 * DatabaseHelper.Instance connection. FillMatches also resolves the player and match-play services
 * through Mvx to read the team back and build per-match player lists. The seeding steps depend on
 * each other's output, through fixed match Ids and positional indexes into the team and into each
 * match's player list, so they must run in the order FillTestData uses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Cirrious.CrossCore;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Models;
using VelmeRex.Core.Services.MatchPlayService;
using VelmeRex.Core.Services.PlayerService;

namespace VelmeRex.Core.Services.TestDataService
{
    /// <summary>
    /// Holds no fields; every method works against the shared connection, so whichever instance is
    /// used, the effects land in the same database.
    /// </summary>
    public class TestDataService : ITestDataService
    {
        /// <summary>
        /// Takes no dependencies; the two services FillMatches needs are resolved from Mvx at call
        /// time, so they must be registered before FillAppWithTestData runs, not before
        /// construction.
        /// </summary>
        public TestDataService()
        {
        }

        /// <summary>
        /// The database work runs on a thread-pool thread so the caller's thread is not blocked
        /// while tables are rebuilt.
        /// </summary>
        public async Task FillAppWithTestData()
        {
            // Because the Task.Run result is awaited, an exception thrown while filling is
            // rethrown to the awaiting caller rather than lost. An example is an index out of
            // range in FillMatches.
            await Task.Run(() => { FillTestData(); });
        }

        public async Task WipeDatabase()
        {
            // Same pattern as FillAppWithTestData; the returned task completes only after every
            // table, Team included, has been dropped and recreated.
            await Task.Run(() => { ResetDatabase(); });
        }

        /// <summary>
        /// Each table is dropped and recreated rather than emptied, so the schema follows the
        /// current model and generated Ids restart.
        /// </summary>
        private void ClearTables()
        {
            // Tables are rebuilt one drop/create pair at a time in this order. If a drop or create
            // throws, the tables earlier in the list are already rebuilt and the later ones keep
            // their old rows.
            DatabaseHelper.Instance.Connection.DropTable<Opponent>();
            DatabaseHelper.Instance.Connection.CreateTable<Opponent>();

            DatabaseHelper.Instance.Connection.DropTable<Match>();
            DatabaseHelper.Instance.Connection.CreateTable<Match>();

            // Player is rebuilt here, which is why FillTeam can insert its twelve players without
            // adding to players from an earlier fill.
            DatabaseHelper.Instance.Connection.DropTable<Player>();
            DatabaseHelper.Instance.Connection.CreateTable<Player>();

            DatabaseHelper.Instance.Connection.DropTable<MatchPlayer>();
            DatabaseHelper.Instance.Connection.CreateTable<MatchPlayer>();

            DatabaseHelper.Instance.Connection.DropTable<LinedUpPlayer>();
            DatabaseHelper.Instance.Connection.CreateTable<LinedUpPlayer>();

            DatabaseHelper.Instance.Connection.DropTable<MatchEvent>();
            DatabaseHelper.Instance.Connection.CreateTable<MatchEvent>();

            DatabaseHelper.Instance.Connection.DropTable<Note>();
            DatabaseHelper.Instance.Connection.CreateTable<Note>();
        }

        /// <summary>
        /// Inserts twelve fixed players numbered 1 to 12 into the Player table. When called from
        /// FillTestData, ClearTables has just emptied that table, so these are the only players
        /// afterwards.
        /// </summary>
        private void FillTeam()
        {
            // The Team table is only created here, never dropped, so an existing Team table keeps
            // its rows across test-data fills.
            DatabaseHelper.Instance.Connection.CreateTable<Team>();

            // One goalie, four defenders, three midfielders, three strikers, and a twelfth player
            // flagged as both defender and midfielder. List order equals shirt number, but
            // FillMatches reads the players back through GetTeam and indexes that result, not this
            // list.
            List<Player> players = new List<Player>
            {
                new Player{ IsGoalie=true, Number = 1, Name="Alex"},
                new Player{ IsDefender=true, Number = 2, Name="Ben"},
                new Player{ IsDefender=true, Number = 3, Name="Carl"},
                new Player{ IsDefender=true, Number = 4, Name="Dirk"},
                new Player{ IsDefender=true, Number = 5, Name="Emil"},
                new Player{ IsMidfielder=true, Number = 6, Name="Finn R"},
                new Player{ IsMidfielder=true, Number = 7, Name="Gijs"},
                new Player{ IsMidfielder=true, Number = 8, Name="Hugo"},
                new Player{ IsStriker=true, Number = 9, Name="Finn P"},
                new Player{ IsStriker=true, Number = 10, Name="Ivo"},
                new Player{ IsStriker=true, Number = 11, Name="Jan"},
                new Player{ IsStriker=false, IsDefender=true, IsMidfielder=true, Number=12, Name="Kees"},
            };

            // Players are inserted one at a time in list order.
            foreach (Player player in players)
            {
                DatabaseHelper.Instance.Connection.Insert(player);
            }
        }

        /// <summary>
        /// Builds everything that hangs off matches: opponents, eight matches, events and notes for
        /// the four finished matches, and a player list per finished match with some statuses
        /// changed.
        /// </summary>
        private void FillMatches()
        {
            // The opponent set depends on the configured sport; both branches insert exactly four
            // opponents, which the match list below requires.
            if (Configuration.SportType == SportType.FieldHockey)
            {
                // Opponents are inserted one by one; their Ids are read back below rather than
                // assumed.
                DatabaseHelper.Instance.Connection.Insert(new Opponent
                {
                    ClubName = "Oranje Zwart",
                    TeamName = "Heren 4",
                    City = " Eindhoven",
                    Country = "Nederland"
                });
                DatabaseHelper.Instance.Connection.Insert(new Opponent
                {
                    ClubName = "EMHC",
                    TeamName = "Heren 5",
                    City = " Eindhoven",
                    Country = "Nederland"
                });
                DatabaseHelper.Instance.Connection.Insert(new Opponent
                {
                    ClubName = "Basko",
                    TeamName = "Heren 3",
                    City = " Veldhoven",
                    Country = "Nederland"
                });
                DatabaseHelper.Instance.Connection.Insert(new Opponent
                {
                    ClubName = "Nuenen",
                    TeamName = "Heren 2",
                    City = " Nuenen",
                    Country = "Nederland"
                });
            }
            else
            {
                // Any SportType other than FieldHockey takes this branch.
                DatabaseHelper.Instance.Connection.Insert(new Opponent
                {
                    ClubName = "NEC",
                    TeamName = "JA2",
                    City = " Nijmegen",
                    Country = "Nederland"
                });
                DatabaseHelper.Instance.Connection.Insert(new Opponent
                {
                    ClubName = "PSV",
                    TeamName = "JA3",
                    City = " Eindhoven",
                    Country = "Nederland"
                });
                DatabaseHelper.Instance.Connection.Insert(new Opponent
                {
                    ClubName = "Volharding",
                    TeamName = "JA1",
                    City = " Vierlingsbeek",
                    Country = "Nederland"
                });
                DatabaseHelper.Instance.Connection.Insert(new Opponent
                {
                    ClubName = "Venlo",
                    TeamName = "JA2",
                    City = " Venlo",
                    Country = "Nederland"
                });
            }

            // Opponents are read back after insertion so the matches can reference their generated
            // Ids; with fewer than four opponents the indexing below would throw.
            var opponents = DatabaseHelper.Instance.Connection.Table<Opponent>().ToList();

            // Four finished matches weekly before today and four planned matches weekly after it,
            // so the demo always sits around the current date. Finished matches last 60 * 35 =
            // 2100 each, planned ones 60 * 5 = 300.
            var matches = new List<Match>
            {
                // Finished

                new Match
                    {
                        // The four finished matches each link to a different opponent in read-back
                        // order, and the planned matches reuse the same four in the same order. So
                        // each opponent gets one finished and one planned match. Each Scheduled
                        // value takes the calendar date N days from now and replaces the time of
                        // day with a fixed kick-off. For example, AddDays(-28) with 13, 45 gives
                        // 13:45 on the date four weeks ago.
                        OpponentId = opponents[0].Id,
                        HomeMatch = false, Duration = 60 * 35,
                        Scheduled = new DateTime(DateTime.Now.AddDays(-28).Year, DateTime.Now.AddDays(-28).Month, DateTime.Now.AddDays(-28).Day, 13, 45, 00), 
                        MatchType = MatchType.Competition, MatchStatus = MatchStatus.Finished, PlayerListCompleted = true, PreparationCompleted = true
                    },
                new Match { 
                        OpponentId = opponents[1].Id, 
                        HomeMatch = true, 
                        Duration = 60*35, 
                        Scheduled = new DateTime(DateTime.Now.AddDays(-21).Year, DateTime.Now.AddDays(-21).Month, DateTime.Now.AddDays(-21).Day, 11, 0, 00),
                        MatchType = MatchType.Friendly, MatchStatus = MatchStatus.Finished, PlayerListCompleted = true, PreparationCompleted = true
                    },
                new Match
                    {
                        OpponentId = opponents[2].Id,
                        HomeMatch = false, Duration = 60 * 35,
                        Scheduled = new DateTime(DateTime.Now.AddDays(-14).Year, DateTime.Now.AddDays(-14).Month, DateTime.Now.AddDays(-14).Day, 13, 45, 00), 
                        MatchType = MatchType.Competition, MatchStatus = MatchStatus.Finished, PlayerListCompleted = true, PreparationCompleted = true
                    },
                new Match { 
                        OpponentId = opponents[3].Id, 
                        HomeMatch = true, 
                        Duration = 60*35, 
                        Scheduled = new DateTime(DateTime.Now.AddDays(-7).Year, DateTime.Now.AddDays(-7).Month, DateTime.Now.AddDays(-7).Day, 11, 0, 00),
                        MatchType = MatchType.Friendly, MatchStatus = MatchStatus.Finished, PlayerListCompleted = true, PreparationCompleted = true
                    },
				// Planned
                new Match
                    {
                        OpponentId = opponents[0].Id,
                        HomeMatch = true,
                        Duration = 60 * 5,
                        Scheduled = new DateTime(DateTime.Now.AddDays(7).Year, DateTime.Now.AddDays(7).Month, DateTime.Now.AddDays(7).Day, 11, 0, 00), 
                        MatchType = MatchType.Competition, MatchStatus = MatchStatus.Planned
                    },
                new Match
                    {
                        OpponentId = opponents[1].Id,
                        HomeMatch = false,
                        Duration = 60 * 5, 
                        Scheduled = new DateTime(DateTime.Now.AddDays(14).Year, DateTime.Now.AddDays(14).Month, DateTime.Now.AddDays(14).Day, 15, 30, 00), 
                        MatchType = MatchType.Competition, MatchStatus = MatchStatus.Planned
                    },
                new Match
                    {
                        OpponentId = opponents[2].Id,
                        HomeMatch = false, Duration = 60 * 5,
                        Scheduled = new DateTime(DateTime.Now.AddDays(21).Year, DateTime.Now.AddDays(21).Month, DateTime.Now.AddDays(21).Day, 13, 45, 00), 
                        MatchType = MatchType.Friendly, MatchStatus = MatchStatus.Planned
                    },
                new Match
                    {
                        OpponentId = opponents[3].Id,
                        HomeMatch = true,
                        Duration = 60 * 5, 
                        Scheduled = new DateTime(DateTime.Now.AddDays(28).Year, DateTime.Now.AddDays(28).Month, DateTime.Now.AddDays(28).Day, 14, 0, 00), 
                        MatchType = MatchType.Competition, MatchStatus = MatchStatus.Planned
                    },
            };

            // List order is insertion order. Reordering the list would change which matches the
            // events and notes with MatchId 1 to 4 attach to.
            foreach (Match match in matches)
            {
                DatabaseHelper.Instance.Connection.Insert(match);
            }

            // Resolved at call time from the Mvx container. The team is read back so that events
            // can carry the Ids the database assigned rather than shirt numbers.
            IPlayerService playerService = Mvx.Resolve<IPlayerService>();                        
            // Players are indexed positionally up to players[11], so the team must hold at least
            // the twelve players inserted by FillTeam.
            var players = playerService.GetTeam();
            // MatchId values 1 to 4 assume the four finished matches were inserted first into
            // freshly created tables and so received Ids 1 to 4. Running this without ClearTables
            // would attach the events to the wrong matches.
            var matchEvents = new List<MatchEvent>
            {
                // Match 1
                new MatchEvent { MatchId = 1, Type = MatchEventType.FirstHalfStarted, Minute = 1 },
                new MatchEvent { MatchId = 1, Type = MatchEventType.GoalAhead, SecondaryEventId = players[5].Id, PayLoad="0|"+players[5].Id+"|"+players[5].Name, Minute = 10  },
                new MatchEvent { MatchId = 1, Type = MatchEventType.GoalAhead, SecondaryEventId = players[5].Id, PayLoad="0|"+players[5].Id+"|"+players[5].Name, Minute = 23 },
                new MatchEvent { MatchId = 1, Type = MatchEventType.HalfTime, Minute = 35 },
                new MatchEvent { MatchId = 1, Type = MatchEventType.SecondHalfStarted, Minute = 36 },
                new MatchEvent { MatchId = 1, Type = MatchEventType.GoalAhead, SecondaryEventId = players[6].Id, PayLoad="0|"+players[6].Id+"|"+players[6].Name, Minute = 45 },
                new MatchEvent { MatchId = 1, Type = MatchEventType.YellowCardAhead, SecondaryEventId = players[10].Id, PayLoad=players[10].Id+"|"+players[10].Name, Minute = 57},
                new MatchEvent { MatchId = 1, Type = MatchEventType.GoalAhead, SecondaryEventId = players[7].Id, PayLoad="0|"+players[7].Id+"|"+players[7].Name, Minute = 69 },
                new MatchEvent { MatchId = 1, Type = MatchEventType.MatchEnded, Minute = 70 },
                
                // Match 2
                new MatchEvent { MatchId = 2, Type = MatchEventType.FirstHalfStarted, Minute = 1 },                
                new MatchEvent { MatchId = 2, Type = MatchEventType.HalfTime, Minute = 35 },
                new MatchEvent { MatchId = 2, Type = MatchEventType.GreenCardAhead, SecondaryEventId = players[2].Id, PayLoad=players[2].Id+"|"+players[2].Name, Minute = 32},
                new MatchEvent { MatchId = 2, Type = MatchEventType.YellowCardAhead, SecondaryEventId = players[2].Id, PayLoad=players[2].Id+"|"+players[2].Name, Minute = 34},
                new MatchEvent { MatchId = 2, Type = MatchEventType.SecondHalfStarted, Minute = 36 },                
                new MatchEvent { MatchId = 2, Type = MatchEventType.GoalAgainst, SecondaryEventId = 3, PayLoad="0||NR 3", Minute = 42 },
                new MatchEvent { MatchId = 2, Type = MatchEventType.MatchEnded, Minute = 70 },                

                // Match 3
                new MatchEvent { MatchId = 3, Type = MatchEventType.FirstHalfStarted, Minute = 1 },                
                new MatchEvent { MatchId = 3, Type = MatchEventType.HalfTime, Minute = 35 },
                new MatchEvent { MatchId = 3, Type = MatchEventType.SecondHalfStarted, Minute = 36 },                
                new MatchEvent { MatchId = 3, Type = MatchEventType.MatchEnded, Minute = 70 },                

                // Match 4
                new MatchEvent { MatchId = 4, Type = MatchEventType.FirstHalfStarted, Minute = 1 },
                new MatchEvent { MatchId = 4, Type = MatchEventType.GoalAhead, SecondaryEventId = players[7].Id, PayLoad="0|"+players[7].Id+"|"+players[7].Name, Minute = 5 },
                new MatchEvent { MatchId = 4, Type = MatchEventType.GoalAhead, SecondaryEventId = players[8].Id, PayLoad="0|"+players[8].Id+"|"+players[8].Name, Minute = 13 },
                new MatchEvent { MatchId = 4, Type = MatchEventType.GoalAhead, SecondaryEventId = players[9].Id, PayLoad="0|"+players[9].Id+"|"+players[9].Name, Minute = 27 },
                new MatchEvent { MatchId = 4, Type = MatchEventType.GoalAhead, SecondaryEventId = players[11].Id, PayLoad="0|"+players[11].Id+"|"+players[11].Name, Minute = 33 },
                new MatchEvent { MatchId = 4, Type = MatchEventType.HalfTime, Minute = 35 },
                new MatchEvent { MatchId = 4, Type = MatchEventType.SecondHalfStarted, Minute = 36 },
                new MatchEvent { MatchId = 4, Type = MatchEventType.RedCardAhead, SecondaryEventId = players[4].Id, PayLoad=players[4].Id+"|"+players[4].Name, Minute = 49},
                new MatchEvent { MatchId = 4, Type = MatchEventType.MatchEnded, Minute = 70 },                
            };

            // Goal PayLoads are "0|" + player Id + "|" + name; card PayLoads drop the leading
            // "0|". For example, a goal by a player with Id 6 named Finn R gives "0|6|Finn R". The
            // goal against has no own player, so its Id field is empty and its text is NR 3, with
            // SecondaryEventId set to 3 directly. Each match has FirstHalfStarted at 1, HalfTime
            // at 35, SecondHalfStarted at 36 and MatchEnded at 70, making two 35-minute halves.
            // Match 1 has four GoalAhead events, match 2 has one GoalAgainst, match 3 has no goals
            // and match 4 has four GoalAhead events.
            foreach (var matchEvent in matchEvents)
            {
                DatabaseHelper.Instance.Connection.Insert(matchEvent);
            }
            
            // Notes use the same fixed MatchId values 1 to 4 as the events, one early and one
            // later note per finished match.
            var notes = new List<Note>
            {
                new Note { Minute = 12, MatchId = 1, Text = "Test note" },
                new Note { Minute = 37, MatchId = 1, Text = "Second note" },
                new Note { Minute = 5, MatchId = 2, Text = "Test note" },
                new Note { Minute = 65, MatchId = 2, Text = "Second note" },
                new Note { Minute = 45, MatchId = 3, Text = "Test note" },
                new Note { Minute = 69, MatchId = 3, Text = "Second note" },
                new Note { Minute = 3, MatchId = 4, Text = "Test note" },
                new Note { Minute = 6, MatchId = 4, Text = "Second note" },
            };

            // Each note is tied to a match only by MatchId and a minute; the minutes need not
            // coincide with any event.
            foreach (Note note in notes)
            {
                DatabaseHelper.Instance.Connection.Insert(note);
            }

            // Each finished match gets its own player list; entries 4, 7, 8 and 9 are then marked
            // by position, which needs at least ten entries per list.
            IMatchPlayService matchPlayService = Mvx.Resolve<IMatchPlayService>();
            // PreparePlayersList builds the list for match 1 before GetMatchPlayers reads it back.
            // Only Id is set on the Match objects passed here, so the service sees default values
            // for every other property.
            matchPlayService.PreparePlayersList(new Match { Id=1 });
            // The changes below index this returned list by position, so which players are marked
            // depends on the order GetMatchPlayers returns them in.
            var matchPlayers = matchPlayService.GetMatchPlayers(new Match { Id = 1 });
            // Each status is set on the list entry and then passed to UpdateMatchPlayer, one entry
            // per call.
            matchPlayers[7].MatchPlayerStatus = MatchPlayerStatus.Injured;
            matchPlayService.UpdateMatchPlayer(matchPlayers[7]);
            matchPlayers[8].MatchPlayerStatus = MatchPlayerStatus.NotPresent;
            matchPlayService.UpdateMatchPlayer(matchPlayers[8]);
            matchPlayers[4].MatchPlayerStatus = MatchPlayerStatus.NotPresent;
            matchPlayService.UpdateMatchPlayer(matchPlayers[4]);

            // Match 2 marks entry 7 injured and entry 9 not present. matchPlayers is reassigned to
            // this match's list, so the previous list is no longer touched.
            matchPlayService.PreparePlayersList(new Match { Id = 2 });
            matchPlayers = matchPlayService.GetMatchPlayers(new Match { Id = 2 });
            matchPlayers[7].MatchPlayerStatus = MatchPlayerStatus.Injured;
            matchPlayService.UpdateMatchPlayer(matchPlayers[7]);
            matchPlayers[9].MatchPlayerStatus = MatchPlayerStatus.NotPresent;
            matchPlayService.UpdateMatchPlayer(matchPlayers[9]);

            // Match 3 repeats the changes of match 2 on its own list.
            matchPlayService.PreparePlayersList(new Match { Id = 3 });
            matchPlayers = matchPlayService.GetMatchPlayers(new Match { Id = 3 });
            matchPlayers[7].MatchPlayerStatus = MatchPlayerStatus.Injured;
            matchPlayService.UpdateMatchPlayer(matchPlayers[7]);
            matchPlayers[9].MatchPlayerStatus = MatchPlayerStatus.NotPresent;
            matchPlayService.UpdateMatchPlayer(matchPlayers[9]);

            // Match 4 marks entry 7 injured and entry 4 not present, the same positions as two of
            // the changes in match 1.
            matchPlayService.PreparePlayersList(new Match { Id = 4 });
            matchPlayers = matchPlayService.GetMatchPlayers(new Match { Id = 4 });
            matchPlayers[7].MatchPlayerStatus = MatchPlayerStatus.Injured;
            matchPlayService.UpdateMatchPlayer(matchPlayers[7]);
            matchPlayers[4].MatchPlayerStatus = MatchPlayerStatus.NotPresent;
            matchPlayService.UpdateMatchPlayer(matchPlayers[4]);
        }

        /// <summary>
        /// Order matters: tables are recreated first, the team must exist before FillMatches reads
        /// it through the player service, and matches before their events and player lists.
        /// </summary>
        private void FillTestData()
        {
            // ClearTables resets the identity counters of the recreated tables, which the
            // hard-coded MatchId values rely on.
            ClearTables();
            FillTeam();            
            FillMatches();
        }

        /// <summary>
        /// Unlike FillTestData, this also drops and recreates the Team table, then clears the rest
        /// without inserting anything.
        /// </summary>
        private void ResetDatabase()
        {
            DatabaseHelper.Instance.Connection.DropTable<Team>();
            DatabaseHelper.Instance.Connection.CreateTable<Team>();

            // ClearTables then rebuilds the seven other tables and leaves them empty. Nothing is
            // inserted, so FillAppWithTestData must run again to restore demonstration data.
            ClearTables();
        }
    }
}
