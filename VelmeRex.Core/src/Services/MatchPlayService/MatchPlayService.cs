/*
 * Keeps per-match data in the local database behind DatabaseHelper's shared connection: each team
 * player's status for a match, the ordered line-up and the match events. GetMatchPlayers only
 * returns rows that already exist, and PreparePlayersList creates them with Base status for team
 * players lacking one. Player details come from the player service resolved through Mvx on each
 * call. Players flagged as deleted are dropped from the status list but stay as null slots in the
 * line-up. The save methods replace a match's rows by deleting them before inserting the new ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cirrious.CrossCore;
using VelmeRex.Core.Models;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Services.PlayerService;
using VelmeRex.Core.Services.TextService;

namespace VelmeRex.Core.Services.MatchPlayService
{
	public class MatchPlayService : IMatchPlayService
	{
		public MatchPlayService ()
		{
		}

		public void PreparePlayersList (Match match)
		{
			var playerService = Mvx.Resolve<IPlayerService> ();
			var team = playerService.GetTeam ();

			foreach (var player in team) {
				// Only missing rows are inserted, so calling this again adds no duplicates and
				// keeps statuses already changed.
				var matchPlayer = this.GetMatchPlayer (player.Id, match.Id);
				if (matchPlayer == null) {
					matchPlayer = new MatchPlayer ();
					matchPlayer.PlayerId = player.Id;
					matchPlayer.MatchId = match.Id;
					matchPlayer.MatchPlayerStatus = MatchPlayerStatus.Base;
					DatabaseHelper.Instance.Connection.Insert (matchPlayer);
				}
			}
		}

		public void MarkMatchPlayerListComplete (Match match){
			match.PlayerListCompleted = true;
			DatabaseHelper.Instance.Connection.Update (match);
		}

		public void MarkMatchPreparationComplete (Match match){
			match.PreparationCompleted = true;
			DatabaseHelper.Instance.Connection.Update (match);
		}

		public MatchPlayer GetMatchPlayer (int id){
			var players = DatabaseHelper.Instance.Connection.Table<MatchPlayer> ().Where (x => x.Id.Equals(id)).ToList ();

			// Returns the first matching row, or null when none exists.
			if (players.Any()) {
				return players.First ();
			}

			return null;
		}

		public MatchPlayer GetMatchPlayer (int playerId, int matchId){
			var players = DatabaseHelper.Instance.Connection.Table<MatchPlayer> ().Where (x => x.PlayerId.Equals(playerId) && x.MatchId.Equals(matchId)).ToList ();

			if (players.Any()) {
				return players.First ();
			}

			return null;
		}

		public List<MatchPlayer> GetMatchPlayers (Match match){
			var players = DatabaseHelper.Instance.Connection.Table<MatchPlayer> ().Where (x => x.MatchId == match.Id).ToList ();

			var list = new List<MatchPlayer> ();
			var textService = Mvx.Resolve<ITextService> ();
			var playerService = Mvx.Resolve<IPlayerService> ();

			foreach (var p in players) {
				// Player is attached to every row read, including rows that are then skipped
				// because the player is deleted.
				p.Player = playerService.GetPlayer (p.PlayerId);

				if (!p.Player.IsDeleted) {
					// A status outside these four cases leaves StatusAsText as it was.
					switch (p.MatchPlayerStatus) {
					case MatchPlayerStatus.Base:
						p.StatusAsText = textService.GetLocalizedText ("PlayerStatusBase");
						break;
					case MatchPlayerStatus.NotPresent:
						p.StatusAsText = textService.GetLocalizedText ("PlayerStatsNotPresent");
						break;
					case MatchPlayerStatus.Injured:
						p.StatusAsText = textService.GetLocalizedText ("PlayerStatsInjured");
						break;
					case MatchPlayerStatus.Sub:
						p.StatusAsText = textService.GetLocalizedText ("PlayerStatusSub");
						break;
					}
					list.Add (p);
				}
			}

			// Sorting happens after filtering, by player name.
			return list.OrderBy (x => x.Player.Name).ToList();
		}

		public void UpdateMatchPlayer(MatchPlayer player){
			DatabaseHelper.Instance.Connection.Update (player);
		}

		public List<Player> GetLinedUpPlayers (Match match){
			var lup = DatabaseHelper.Instance.Connection.Table<LinedUpPlayer>()
				.Where(x => x.MatchId == match.Id)
				.OrderBy(x => x.Position)
				.ToList();	

			var list = new List<Player>();
			var playerService = Mvx.Resolve<IPlayerService> ();

			// Rows come in Position order, and a deleted player yields null rather than being
			// skipped, so the list keeps its slots: positions 0, 1, 2 with the player at 1 deleted
			// give [A, null, C].
			foreach (var p in lup) {
				Player player = playerService.GetPlayer(p.PlayerId);
				if (!player.IsDeleted) {
					list.Add (player);
				} else {
					list.Add(null);
				}
			}

			return list;
		}

		public void SaveLinedUpPlayers(List<Player> players, Match match){
			var lup = DatabaseHelper.Instance.Connection.Table<LinedUpPlayer> ()
				.Where (x => x.MatchId == match.Id)
				.OrderBy (x => x.Position)
				.ToList ();
			foreach(var p in lup){
				DatabaseHelper.Instance.Connection.Delete(p);
			}	

			// Positions are renumbered from 0 in list order, so [A, B] is stored as A at 0 and B
			// at 1, whatever was stored before.
			int i = 0;
			foreach (var player in players) {
				DatabaseHelper.Instance.Connection.Insert (new LinedUpPlayer () { Position = i, PlayerId = player.Id, MatchId = match.Id } );
				i++;
			}
		}

		public void SaveMatchEvents(Match match, List<MatchEvent> matchEvents){
			// Every event of the match is removed first; the new events are inserted as given, so
			// GetMatchEvents only finds them if each already carries this match's MatchId.
			DatabaseHelper.Instance.Connection.Execute("Delete from MatchEvent where MatchId=?", match.Id);
			foreach(var matchEvent in matchEvents){
				DatabaseHelper.Instance.Connection.Insert(matchEvent);
			}
		}

		public List<MatchEvent> GetMatchEvents(Match match){
			// No ordering is applied to the returned events.
			return DatabaseHelper.Instance.Connection.Table<MatchEvent> ()
				.Where (x => x.MatchId == match.Id)
				.ToList ();
		}
	}
}
