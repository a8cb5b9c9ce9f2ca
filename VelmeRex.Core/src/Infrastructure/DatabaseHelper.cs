/*
 * Holds the app's single SQLite connection and sets up or migrates its schema. InitTables creates
 * each current table and is run at startup before any data is read. TryUpgrade copies data from a
 * legacy database file into the current one, mapping old rows to the new models and rebuilding
 * per-match player lists through the match play service. The connection opens lazily on first use,
 * with the database path supplied by the native resolver.
 */
using System;
using VelmeRex.Core.Services.NativeResolver;
using SQLite.Net;
using SQLite.Net.Interop;
using Cirrious.CrossCore;
using VelmeRex.Core.Models;
using System.Collections.Generic;
using VelmeRex.Core.Services.MatchPlayService;
using VelmeRex.Core.Models.Legacy;
using VelmeRex.Core.Infrastructure;
using System.Linq;
using VelmeRex.Core.Services.TeamService;
using Xamarin;
using VelmeRex.Core.Services.PlayerService;

namespace VelmeRex.Core.Infrastructure
{
  public class DatabaseHelper
  {
    private static DatabaseHelper _databaseHelper;

    public static DatabaseHelper Instance
    {
      get
      {
        if (_databaseHelper == null)
        {
          _databaseHelper = new DatabaseHelper();
        }
        return _databaseHelper;
      }
    }

    public DatabaseHelper()
    {
    }

    private SQLiteConnection _sqliteConnection;

    public SQLiteConnection Connection
    {
      // Opened on first access and kept for the life of the instance; every caller shares this one
      // connection.
      get { return _sqliteConnection ?? (_sqliteConnection = new SQLiteConnection(Mvx.Resolve<ISQLitePlatform>(), Mvx.Resolve<INativeResolverService>().GetDatabasePath(), false)); }
    }

    public void InitTables()
    {
      DatabaseHelper.Instance.Connection.CreateTable<Match>();
      DatabaseHelper.Instance.Connection.CreateTable<Player>();
      DatabaseHelper.Instance.Connection.CreateTable<LinedUpPlayer>();
      DatabaseHelper.Instance.Connection.CreateTable<MatchPlayer>();
      DatabaseHelper.Instance.Connection.CreateTable<Opponent>();
      DatabaseHelper.Instance.Connection.CreateTable<Team>();
      DatabaseHelper.Instance.Connection.CreateTable<Note>();
      DatabaseHelper.Instance.Connection.CreateTable<MatchEvent>();
    }

    /// <summary>
    /// The Match, Opponent, Player, MatchEvent and Note tables in the current database are dropped
    /// and recreated first, so their existing rows are lost before the copy starts, while the other
    /// tables keep their data.
    /// </summary>
    public void TryUpgrade(string path)
    {
      SQLiteConnection oldConnection = new SQLiteConnection(Mvx.Resolve<ISQLitePlatform>(), path);

      Connection.DropTable<Match>();
      Connection.CreateTable<Match>();
      Connection.DropTable<Opponent>();
      Connection.CreateTable<Opponent>();
      Connection.DropTable<Player>();
      Connection.CreateTable<Player>();
      Connection.DropTable<MatchEvent>();
      Connection.CreateTable<MatchEvent>();
      Connection.DropTable<Note>();
      Connection.CreateTable<Note>();

      try
      {
        // Creating the legacy tables on the old connection makes sure each table queried below
        // exists in that file before it is read.
        oldConnection.CreateTable<LegacyMatchRemark>();
        oldConnection.CreateTable<LegacyOpponent>();
        oldConnection.CreateTable<LegacyMatch>();
        oldConnection.CreateTable<LegacyPlayer>();
        oldConnection.CreateTable<LegacyPresence>();
        oldConnection.CreateTable<MatchEvent>();

        Mvx.Resolve<INativeResolverService>().TrackEvent("UpgradeStarted", string.Empty);

        foreach (LegacyMatchRemark r in oldConnection.Table<LegacyMatchRemark>())
        {
          Note note = new Note
          {
            Id = r.Id,
            MatchId = r.MatchId,
            Minute = r.Minute,
            Text = r.Remark
          };
          Connection.InsertOrReplace(note);
        }

        foreach (LegacyOpponent r in oldConnection.Table<LegacyOpponent>())
        {
          Opponent opponent = new Opponent
          {
            Id = r.Id,
            TeamName = r.Name
          };
          Connection.InsertOrReplace(opponent);
        }

        // All presences are loaded once and filtered per match inside the match loop.
        List<LegacyPresence> presences = oldConnection.Table<LegacyPresence>().ToList();

        foreach (LegacyPlayer r in oldConnection.Table<LegacyPlayer>())
        {
          // A player number that does not parse as an integer becomes 0.
          int number = 0;
          int.TryParse(r.Nr, out number);
          Player player = new Player
          {
            Id = r.Id,
            Name = r.Name,
            Number = number,
            IsDefender = r.Defender,
            IsMidfielder = r.Midfielder,
            IsGoalie = r.Goalie,
            IsStriker = r.Striker,
            IsDeleted = r.IsDeleted,
          };
          Connection.InsertOrReplace(player);
        }

        // Players are copied before matches, so their rows are already in the new database when
        // each match's player list is prepared.
        foreach (LegacyMatch r in oldConnection.Table<LegacyMatch>())
        {
          Match newMatch = new Match
          {
            Id = r.Id,
            HomeMatch = !r.AwayMatch,
            FormationId = r.FormationId,
            OpponentId = r.OponentId,
            Scheduled = r.Scheduled,
            Duration = r.HalfDuration
          };
          // Legacy statuses 2, 3 and 4 map to Finished; every other value maps to Planned.
          switch ((int)r.MatchStatus)
          {
            case 2:
            case 3:
            case 4:
              newMatch.MatchStatus = MatchStatus.Finished;
              break;
            default:
              newMatch.MatchStatus = MatchStatus.Planned;
              break;
          }

          Connection.InsertOrReplace(newMatch);

          IMatchPlayService matchPlayService = Mvx.Resolve<IMatchPlayService>();
          matchPlayService.PreparePlayersList(newMatch);
          List<MatchPlayer> matchPlayers = matchPlayService.GetMatchPlayers(newMatch).ToList();
          List<LegacyPresence> matchPresences = presences.Where(x => x.MatchId == newMatch.Id).ToList();
          // Only absent presences change anything: the matching match player, if one exists, is
          // marked NotPresent. Present players keep the status given by PreparePlayersList.
          foreach (LegacyPresence item in matchPresences)
          {
            if (item.Present == false)
            {
              var matchPlayer = matchPlayers.Where(x => x.PlayerId == item.PlayerId);
              if (matchPlayer.Any())
              {
                MatchPlayer mp = matchPlayer.First();
                mp.MatchPlayerStatus = MatchPlayerStatus.NotPresent;
                matchPlayService.UpdateMatchPlayer(mp);
              }
            }
          }
        }

        foreach (MatchEvent r in oldConnection.Table<MatchEvent>())
        {
          // Events use the same MatchEvent type in both databases, so rows are copied as they are.
          Connection.InsertOrReplace(r);
        }

        oldConnection.Close();

        Mvx.Resolve<INativeResolverService>().TrackEvent("UpgradeCompleted", string.Empty);
      }
      catch (Exception x)
      {
        oldConnection.Close();
        Mvx.Resolve<INativeResolverService>().TrackEvent("UpgradeFailed", string.Empty);
        Insights.Report(x, Xamarin.Insights.Severity.Error);
      }
    }
  }
}
