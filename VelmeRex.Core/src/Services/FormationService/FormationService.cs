/*
 * Supplies fixed formation lists for teams of six, seven, eight, nine or eleven players, and fills
 * a lineup from match players to fit a chosen formation. GetFormationForMatch reads the team size
 * from the team service, picks the matching list and takes the entry at the match's FormationId
 * position. The Place methods share three caller-owned lists. Each one moves the players it picks
 * into linedUp as Player objects and removes them from both basePlayers and subs, so a player
 * placed by one call is not offered to the next. Each role method fills its quota in three passes:
 * players flagged for that role in basePlayers, then any other basePlayers, then subs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cirrious.CrossCore;

using Insights = Xamarin.Insights;

using VelmeRex.Core.Models;


using VelmeRex.Core.Services.MatchService;
using VelmeRex.Core.Services.TeamService;
using VelmeRex.Core.Services.PlayerService;
using VelmeRex.Core.Services.FormationService;


namespace VelmeRex.Core.Services.FormationService
{
	/// <summary>
	/// Holds no state, and each list method builds new Formation objects on every call, so changing
	/// a returned formation does not affect later calls.
	/// </summary>
	public class FormationService : IFormationService
	{
		public FormationService ()
		{
		}

		/// <summary>
		/// Returns the formation saved for a match, taken from the list that fits the current
		/// team's player count rather than from anything stored on the match itself.
		/// </summary>
		public Formation GetFormationForMatch(Match match)
		{
			// The team service is resolved from the MvvmCross container on every call, so a team
			// change made since the previous call is picked up.
			var teamService = Mvx.Resolve<ITeamService>();
			var team = teamService.GetTeam();

			IList<Formation> formations;
			// Only 9, 8, 7 and 6 have their own lists. Every other count, including 11, 10 or 5,
			// falls to the eleven-player list.
			switch (team.NrOfPlayers)
			{
				case 9:
					formations = this.GetNinePlayersFormations();
					break;
				case 8:
					formations = this.GetEightPlayersFormations();
					break;
				case 7:
					formations = this.GetSevenPlayersFormations();
					break;
				case 6:
					formations = this.GetSixPlayersFormations();
					break;
				default:
					formations = this.GetElevenPlayersFormations();
					break;
			}

			// FormationId is used as a position in the list, not matched against the Id fields.
			// For eleven players, FormationId 6 returns "3-4-3", whose Id is 7, so reordering or
			// inserting entries changes which formation a stored FormationId selects.
			if (match.FormationId < formations.Count)
			{
				return formations[match.FormationId];
			}
			else
			{
				// A FormationId past the end falls back to the first entry; for example, a
				// nine-player team with FormationId 7 gets "3-3-2". A negative FormationId passes
				// the check above and makes the indexer throw.
				return formations[0];
			}
		}

		/// <summary>
		/// Eleven entries whose positive line counts each add up to 10, leaving one place for the
		/// goalie that PlaceGoalie fills. Most entries put each whole group in Line2. The B
		/// variants split the defence into 3 in Line1 and 1 in Line3. "3-2-3-2" has -1 in
		/// MidfieldLine2, which the Place methods skip because they only add counts above zero,
		/// giving 3 + 2 = 5 midfielders.
		/// </summary>
		public IList<Formation>GetElevenPlayersFormations()
		{
			IList<Formation> formations = new List<Formation>
			{
				// 4-3-3 v2
				new Formation
				{
					// The entry at position 0 is the one GetFormationForMatch falls back to when a
					// stored FormationId is past the end of this list.
					Id = 0,
					Name = "4-3-3 A",
					NrOfPlayersAttackLine1 = 0,
					NrOfPlayersAttackLine2 = 3,
					NrOfPlayersAttackLine3 = 0,

					NrOfPlayersMidfieldLine1 = 0,
					NrOfPlayersMidfieldLine2 = 3,
					NrOfPlayersMidfieldLine3 = 0,

					NrOfPlayersDefenceLine1 = 0,
					NrOfPlayersDefenceLine2 = 4,
					NrOfPlayersDefenceLine3 = 0,
				},

				//4-3-3
				new Formation
				{
					Id = 1,
					Name = "4-3-3 B",
					NrOfPlayersAttackLine1 = 0,
					NrOfPlayersAttackLine2 = 3,
					NrOfPlayersAttackLine3 = 0,

					NrOfPlayersMidfieldLine1 = 0,
					NrOfPlayersMidfieldLine2 = 3,
					NrOfPlayersMidfieldLine3 = 0,

					NrOfPlayersDefenceLine1 = 3,
					NrOfPlayersDefenceLine2 = 0,
					NrOfPlayersDefenceLine3 = 1,
				},

				// 4-4-2 v2
				new Formation
				{
					Id = 2,
					Name = "4-4-2 A",
					NrOfPlayersAttackLine1 = 0,
					NrOfPlayersAttackLine2 = 2,
					NrOfPlayersAttackLine3 = 0,

					NrOfPlayersMidfieldLine1 = 0,
					NrOfPlayersMidfieldLine2 = 4,
					NrOfPlayersMidfieldLine3 = 0,

					NrOfPlayersDefenceLine1 = 0,
					NrOfPlayersDefenceLine2 = 4,
					NrOfPlayersDefenceLine3 = 0,
				},
				                                            
				//4-4-2
				new Formation
				{
					Id = 3,
					Name = "4-4-2 B",
					NrOfPlayersAttackLine1 = 0,
					NrOfPlayersAttackLine2 = 2,
					NrOfPlayersAttackLine3 = 0,

					NrOfPlayersMidfieldLine1 = 0,
					NrOfPlayersMidfieldLine2 = 4,
					NrOfPlayersMidfieldLine3 = 0,

					NrOfPlayersDefenceLine1 = 3,
					NrOfPlayersDefenceLine2 = 0,
					NrOfPlayersDefenceLine3 = 1,
				},

				new Formation
				{
					Id = 4,
					Name = "4-2-4 A",
					NrOfPlayersAttackLine1 = 0,
					NrOfPlayersAttackLine2 = 4,
					NrOfPlayersAttackLine3 = 0,

					NrOfPlayersMidfieldLine1 = 0,
					NrOfPlayersMidfieldLine2 = 2,
					NrOfPlayersMidfieldLine3 = 0,

					NrOfPlayersDefenceLine1 = 0,
					NrOfPlayersDefenceLine2 = 4,
					NrOfPlayersDefenceLine3 = 0,
				},

				new Formation
				{
					Id = 5,
					Name = "4-2-4 B",
					NrOfPlayersAttackLine1 = 0,
					NrOfPlayersAttackLine2 = 4,
					NrOfPlayersAttackLine3 = 0,

					NrOfPlayersMidfieldLine1 = 0,
					NrOfPlayersMidfieldLine2 = 2,
					NrOfPlayersMidfieldLine3 = 0,

					NrOfPlayersDefenceLine1 = 3,
					NrOfPlayersDefenceLine2 = 0,
					NrOfPlayersDefenceLine3 = 1,
				},

				// 3-4-3
				new Formation
				{
					Id = 7,
					Name = "3-4-3",
					NrOfPlayersAttackLine1 = 0,
					NrOfPlayersAttackLine2 = 3,
					NrOfPlayersAttackLine3 = 0,

					NrOfPlayersMidfieldLine1 = 0,
					NrOfPlayersMidfieldLine2 = 4,
					NrOfPlayersMidfieldLine3 = 0,

					NrOfPlayersDefenceLine1 = 0,
					NrOfPlayersDefenceLine2 = 3,
					NrOfPlayersDefenceLine3 = 0,
				},

				// 5-3-2
				new Formation
				{
					Id = 8,
					Name = "5-3-2",
					NrOfPlayersAttackLine1 = 0,
					NrOfPlayersAttackLine2 = 2,
					NrOfPlayersAttackLine3 = 0,

					NrOfPlayersMidfieldLine1 = 0,
					NrOfPlayersMidfieldLine2 = 3,
					NrOfPlayersMidfieldLine3 = 0,

					NrOfPlayersDefenceLine1 = 0,
					NrOfPlayersDefenceLine2 = 5,
					NrOfPlayersDefenceLine3 = 0,
				},

				// 3-5-2
				new Formation
				{
					Id = 9,
					Name = "3-5-2",
					NrOfPlayersAttackLine1 = 0,
					NrOfPlayersAttackLine2 = 2,
					NrOfPlayersAttackLine3 = 0,

					NrOfPlayersMidfieldLine1 = 0,
					NrOfPlayersMidfieldLine2 = 5,
					NrOfPlayersMidfieldLine3 = 0,

					NrOfPlayersDefenceLine1 = 0,
					NrOfPlayersDefenceLine2 = 3,
					NrOfPlayersDefenceLine3 = 0,
				},

				// 4-5-1
				new Formation
				{
					Id = 10,
					Name = "4-5-1",
					NrOfPlayersAttackLine1 = 0,
					NrOfPlayersAttackLine2 = 1,
					NrOfPlayersAttackLine3 = 0,

					NrOfPlayersMidfieldLine1 = 0,
					NrOfPlayersMidfieldLine2 = 5,
					NrOfPlayersMidfieldLine3 = 0,

					NrOfPlayersDefenceLine1 = 0,
					NrOfPlayersDefenceLine2 = 4,
					NrOfPlayersDefenceLine3 = 0,
				},

				// 3-2-3-2
				new Formation
				{
					Id = 6,
					Name = "3-2-3-2",
					NrOfPlayersAttackLine1 = 0,
					NrOfPlayersAttackLine2 = 2,
					NrOfPlayersAttackLine3 = 0,

					NrOfPlayersMidfieldLine1 = 3,
					NrOfPlayersMidfieldLine2 = -1,
					NrOfPlayersMidfieldLine3 = 2,

					NrOfPlayersDefenceLine1 = 0,
					NrOfPlayersDefenceLine2 = 3,
					NrOfPlayersDefenceLine3 = 0,
				},
			};

			// GetFormationForMatch indexes this list by order, so the order of the entries, not
			// their Id values, decides which one a match gets.
			return formations;
		}

		/// <summary>
		/// Five entries for nine players. The outfield counts of each entry add up to 8; for
		/// example, 3-4-1 gives 3 + 4 + 1. The ninth place is left for the goalie.
		/// </summary>
		public IList<Formation> GetNinePlayersFormations()
		{
			IList<Formation> formations = new List<Formation>
			{
				new Formation
				{
					// Name reads defence, midfield, attack, which here map to DefenceLine2,
					// MidfieldLine2 and AttackLine2: 3, 3 and 2.
					Id = 400,
					Name = "3-3-2",
					NrOfPlayersAttackLine1 = 0,
					NrOfPlayersAttackLine2 = 2,
					NrOfPlayersAttackLine3 = 0,

					NrOfPlayersMidfieldLine1 = 0,
					NrOfPlayersMidfieldLine2 = 3,
					NrOfPlayersMidfieldLine3 = 0,

					NrOfPlayersDefenceLine1 = 0,
					NrOfPlayersDefenceLine2 = 3,
					NrOfPlayersDefenceLine3 = 0,
				},

				// 3-2-3
				new Formation
				{
					Id = 401,
					Name = "3-2-3",
					NrOfPlayersAttackLine1 = 0,
					NrOfPlayersAttackLine2 = 3,
					NrOfPlayersAttackLine3 = 0,

					NrOfPlayersMidfieldLine1 = 0,
					NrOfPlayersMidfieldLine2 = 2,
					NrOfPlayersMidfieldLine3 = 0,

					NrOfPlayersDefenceLine1 = 0,
					NrOfPlayersDefenceLine2 = 3,
					NrOfPlayersDefenceLine3 = 0,
				},

				// 3-4-1
				new Formation
				{
					Id = 102,
					Name = "3-4-1",
					NrOfPlayersAttackLine1 = 0,
					NrOfPlayersAttackLine2 = 1,
					NrOfPlayersAttackLine3 = 0,

					NrOfPlayersMidfieldLine1 = 0,
					NrOfPlayersMidfieldLine2 = 4,
					NrOfPlayersMidfieldLine3 = 0,

					NrOfPlayersDefenceLine1 = 0,
					NrOfPlayersDefenceLine2 = 3,
					NrOfPlayersDefenceLine3 = 0,
				},

				// 4-3-1
				new Formation
				{
					Id = 403,
					Name = "4-3-1",
					NrOfPlayersAttackLine1 = 0,
					NrOfPlayersAttackLine2 = 1,
					NrOfPlayersAttackLine3 = 0,

					NrOfPlayersMidfieldLine1 = 0,
					NrOfPlayersMidfieldLine2 = 3,
					NrOfPlayersMidfieldLine3 = 0,

					NrOfPlayersDefenceLine1 = 0,
					NrOfPlayersDefenceLine2 = 4,
					NrOfPlayersDefenceLine3 = 0,
				},

				// 2-4-2
				new Formation
				{
					Id = 404,
					Name = "2-4-2",
					NrOfPlayersAttackLine1 = 0,
					NrOfPlayersAttackLine2 = 2,
					NrOfPlayersAttackLine3 = 0,

					NrOfPlayersMidfieldLine1 = 0,
					NrOfPlayersMidfieldLine2 = 4,
					NrOfPlayersMidfieldLine3 = 0,

					NrOfPlayersDefenceLine1 = 0,
					NrOfPlayersDefenceLine2 = 2,
					NrOfPlayersDefenceLine3 = 0,
				},
			};

			return formations;
		}

		/// <summary>
		/// Five entries for eight players. Each entry's outfield counts add up to 7; for example,
		/// 3-1-3 gives 3 + 1 + 3.
		/// </summary>
		public IList<Formation>GetEightPlayersFormations()
		{
			IList<Formation> formations = new List<Formation>
			{
				new Formation
				{
					// First entry, and so the fallback when a match's FormationId is past the end
					// of this list.
					Id = 100,
					Name = "3-2-2",
					NrOfPlayersAttackLine1 = 0,
					NrOfPlayersAttackLine2 = 2,
					NrOfPlayersAttackLine3 = 0,

					NrOfPlayersMidfieldLine1 = 0,
					NrOfPlayersMidfieldLine2 = 2,
					NrOfPlayersMidfieldLine3 = 0,

					NrOfPlayersDefenceLine1 = 0,
					NrOfPlayersDefenceLine2 = 3,
					NrOfPlayersDefenceLine3 = 0,
				},
				new Formation
				{
					Id = 101,
					Name = "2-3-2",
					NrOfPlayersAttackLine1 = 0,
					NrOfPlayersAttackLine2 = 2,
					NrOfPlayersAttackLine3 = 0,

					NrOfPlayersMidfieldLine1 = 0,
					NrOfPlayersMidfieldLine2 = 3,
					NrOfPlayersMidfieldLine3 = 0,

					NrOfPlayersDefenceLine1 = 0,
					NrOfPlayersDefenceLine2 = 2,
					NrOfPlayersDefenceLine3 = 0,
				},
				new Formation
				{
					Id = 102,
					Name = "2-2-3",
					NrOfPlayersAttackLine1 = 0,
					NrOfPlayersAttackLine2 = 3,
					NrOfPlayersAttackLine3 = 0,

					NrOfPlayersMidfieldLine1 = 0,
					NrOfPlayersMidfieldLine2 = 2,
					NrOfPlayersMidfieldLine3 = 0,

					NrOfPlayersDefenceLine1 = 0,
					NrOfPlayersDefenceLine2 = 2,
					NrOfPlayersDefenceLine3 = 0,
				},
				new Formation
				{
					Id = 103,
					Name = "3-1-3",
					NrOfPlayersAttackLine1 = 0,
					NrOfPlayersAttackLine2 = 3,
					NrOfPlayersAttackLine3 = 0,

					NrOfPlayersMidfieldLine1 = 0,
					NrOfPlayersMidfieldLine2 = 1,
					NrOfPlayersMidfieldLine3 = 0,

					NrOfPlayersDefenceLine1 = 0,
					NrOfPlayersDefenceLine2 = 3,
					NrOfPlayersDefenceLine3 = 0,
				},
				new Formation
				{
					Id = 104,
					Name = "3-3-1",
					NrOfPlayersAttackLine1 = 0,
					NrOfPlayersAttackLine2 = 1,
					NrOfPlayersAttackLine3 = 0,

					NrOfPlayersMidfieldLine1 = 0,
					NrOfPlayersMidfieldLine2 = 3,
					NrOfPlayersMidfieldLine3 = 0,

					NrOfPlayersDefenceLine1 = 0,
					NrOfPlayersDefenceLine2 = 3,
					NrOfPlayersDefenceLine3 = 0,
				},
			};

			return formations;
		}

		/// <summary>
		/// Six entries for seven players, each with 6 outfield players. "3-3" and "2-4" have no
		/// midfield, so PlaceMidfielders places nobody for them and its count stays 0.
		/// </summary>
		public IList<Formation>GetSevenPlayersFormations()
		{
			IList<Formation> formations = new List<Formation>
			{
				new Formation
				{
					// First entry, and so the fallback when a match's FormationId is past the end
					// of this list.
					Id = 300,
					Name = "2-2-2",
					NrOfPlayersAttackLine1 = 0,
					NrOfPlayersAttackLine2 = 2,
					NrOfPlayersAttackLine3 = 0,

					NrOfPlayersMidfieldLine1 = 0,
					NrOfPlayersMidfieldLine2 = 2,
					NrOfPlayersMidfieldLine3 = 0,

					NrOfPlayersDefenceLine1 = 0,
					NrOfPlayersDefenceLine2 = 2,
					NrOfPlayersDefenceLine3 = 0,
				},

				new Formation
				{
					Id = 301,
					Name = "3-2-1",
					NrOfPlayersAttackLine1 = 0,
					NrOfPlayersAttackLine2 = 1,
					NrOfPlayersAttackLine3 = 0,

					NrOfPlayersMidfieldLine1 = 0,
					NrOfPlayersMidfieldLine2 = 2,
					NrOfPlayersMidfieldLine3 = 0,

					NrOfPlayersDefenceLine1 = 0,
					NrOfPlayersDefenceLine2 = 3,
					NrOfPlayersDefenceLine3 = 0,
				},
				new Formation
				{
					Id = 302,
					Name = "2-3-1",
					NrOfPlayersAttackLine1 = 0,
					NrOfPlayersAttackLine2 = 1,
					NrOfPlayersAttackLine3 = 0,

					NrOfPlayersMidfieldLine1 = 0,
					NrOfPlayersMidfieldLine2 = 3,
					NrOfPlayersMidfieldLine3 = 0,

					NrOfPlayersDefenceLine1 = 0,
					NrOfPlayersDefenceLine2 = 2,
					NrOfPlayersDefenceLine3 = 0,
				},
				new Formation
				{
					Id = 303,
					Name = "2-1-3",
					NrOfPlayersAttackLine1 = 0,
					NrOfPlayersAttackLine2 = 3,
					NrOfPlayersAttackLine3 = 0,

					NrOfPlayersMidfieldLine1 = 0,
					NrOfPlayersMidfieldLine2 = 1,
					NrOfPlayersMidfieldLine3 = 0,

					NrOfPlayersDefenceLine1 = 0,
					NrOfPlayersDefenceLine2 = 2,
					NrOfPlayersDefenceLine3 = 0,
				},
				new Formation
				{
					Id = 304,
					Name = "3-3",
					NrOfPlayersAttackLine1 = 0,
					NrOfPlayersAttackLine2 = 3,
					NrOfPlayersAttackLine3 = 0,

					NrOfPlayersMidfieldLine1 = 0,
					NrOfPlayersMidfieldLine2 = 0,
					NrOfPlayersMidfieldLine3 = 0,

					NrOfPlayersDefenceLine1 = 0,
					NrOfPlayersDefenceLine2 = 3,
					NrOfPlayersDefenceLine3 = 0,
				},
				new Formation
				{
					Id = 305,
					Name = "2-4",
					NrOfPlayersAttackLine1 = 0,
					NrOfPlayersAttackLine2 = 4,
					NrOfPlayersAttackLine3 = 0,

					NrOfPlayersMidfieldLine1 = 0,
					NrOfPlayersMidfieldLine2 = 0,
					NrOfPlayersMidfieldLine3 = 0,

					NrOfPlayersDefenceLine1 = 0,
					NrOfPlayersDefenceLine2 = 2,
					NrOfPlayersDefenceLine3 = 0,
				},
			};

			return formations;
		}

		/// <summary>
		/// Three entries for six players, each with 5 outfield players; for example, 1-2-2 gives 1
		/// + 2 + 2.
		/// </summary>
		public IList<Formation>GetSixPlayersFormations()
		{
			IList<Formation> formations = new List<Formation>
			{
				new Formation 
				{
					// First entry, and so the fallback when a match's FormationId is past the end
					// of this list.
					Id = 200,
					Name = "2-1-2",
					NrOfPlayersAttackLine1 = 0,
					NrOfPlayersAttackLine2 = 2,
					NrOfPlayersAttackLine3 = 0,

					NrOfPlayersMidfieldLine1 = 0,
					NrOfPlayersMidfieldLine2 = 1,
					NrOfPlayersMidfieldLine3 = 0,

					NrOfPlayersDefenceLine1 = 0,
					NrOfPlayersDefenceLine2 = 2,
					NrOfPlayersDefenceLine3 = 0,
				},
				new Formation 
				{
					Id = 201,
					Name = "2-2-1",
					NrOfPlayersAttackLine1 = 0,
					NrOfPlayersAttackLine2 = 1,
					NrOfPlayersAttackLine3 = 0,

					NrOfPlayersMidfieldLine1 = 0,
					NrOfPlayersMidfieldLine2 = 2,
					NrOfPlayersMidfieldLine3 = 0,

					NrOfPlayersDefenceLine1 = 0,
					NrOfPlayersDefenceLine2 = 2,
					NrOfPlayersDefenceLine3 = 0,
				},
				new Formation 
				{
					Id = 202,
					Name = "1-2-2",
					NrOfPlayersAttackLine1 = 0,
					NrOfPlayersAttackLine2 = 2,
					NrOfPlayersAttackLine3 = 0,

					NrOfPlayersMidfieldLine1 = 0,
					NrOfPlayersMidfieldLine2 = 2,
					NrOfPlayersMidfieldLine3 = 0,

					NrOfPlayersDefenceLine1 = 0,
					NrOfPlayersDefenceLine2 = 1,
					NrOfPlayersDefenceLine3 = 0,
				},
			};

			return formations;
		}

		/// <summary>
		/// Picks exactly one goalie and appends it to linedUp. It prefers a flagged goalie from
		/// basePlayers, then one from subs, then simply the first base player or first sub.
		/// </summary>
		public void PlaceGoalie(ref List<VelmeRex.Core.Models.Player> linedUp, ref List<MatchPlayer> basePlayers, ref List<MatchPlayer> subs)
		{
			var goalies = new List<MatchPlayer>();
			// Only the first flagged goalie in list order is kept; later goalies stay in
			// basePlayers and can be picked by the role methods.
			foreach (var item in basePlayers.Where(x => { return x.Player.IsGoalie; }))
			{
				if (goalies.Count == 0)
				{
					goalies.Add(item);
				}
			}

			if (goalies.Count == 0)
			{
				// Subs are searched only when basePlayers holds no flagged goalie, so a base
				// goalie always wins over a sub goalie.
				foreach (var item in subs.Where(x => { return x.Player.IsGoalie; }))
				{
					if (goalies.Count == 0)
					{
						goalies.Add(item);
					}

				}
			}

			// Check if we have a goalie to put in place, if not just take the first person in the list
			if(goalies.Count == 0)
			{
				// With no flagged goalie anywhere, the first base player is used. If basePlayers
				// and subs are both empty, subs[0] throws.
				if (basePlayers.Count > 0)
				{
					goalies.Add(basePlayers[0]);
				}
				else
				{
					goalies.Add(subs[0]);
				}
			}

			// The chosen player is removed from both lists because it may have come from either
			// one, and List.Remove ignores a list that does not contain it.
			foreach (var item in goalies)
			{
				basePlayers.Remove(item);
				subs.Remove(item);
			}

			// The goalie comes first in linedUp only when linedUp is empty at the time of this
			// call.
			linedUp.Add(goalies.First().Player);
		}

		/// <summary>
		/// Fills the defence quota of the formation and appends those players to linedUp. If
		/// basePlayers and subs together hold too few players, fewer defenders are added and no
		/// error is raised.
		/// </summary>
		public void PlaceDefenders(ref List<VelmeRex.Core.Models.Player> linedUp, ref List<MatchPlayer> basePlayers, ref List<MatchPlayer> subs, Formation formation)
		{
			var nrDef = 0;
			// Only positive line counts are summed. For "4-3-3 B" this gives 3 + 0 + 1 = 4
			// defenders.
			if (formation.NrOfPlayersDefenceLine1 > 0) { nrDef += formation.NrOfPlayersDefenceLine1; }
			if (formation.NrOfPlayersDefenceLine2 > 0) { nrDef += formation.NrOfPlayersDefenceLine2; }
			if (formation.NrOfPlayersDefenceLine3 > 0) { nrDef += formation.NrOfPlayersDefenceLine3; }

			var def = new List<MatchPlayer>();
			// The first nrDef players flagged as defenders are taken in list order; any further
			// flagged defenders stay in basePlayers.
			foreach (var item in basePlayers.Where(x => { return x.Player.IsDefender; }))
			{
				if (def.Count < nrDef)
				{
					def.Add(item);
				}
			}

			if (def.Count < nrDef)
			{
				// Tops up with any base player not already chosen, whatever their role. This can
				// take flagged midfielders or strikers, who are then no longer available to later
				// Place calls.
				foreach (var item in basePlayers)
				{
					if (def.Count < nrDef && !def.Contains(item))
					{
						def.Add(item);
					}
				}
			}

			if (def.Count < nrDef)
			{
				// Subs are used only after every base player has been considered.
				foreach (var item in subs)
				{
					if (def.Count < nrDef && !def.Contains(item))
					{
						def.Add(item);
					}
				}
			}

			// Players leave both source lists only after selection is finished, because removing
			// them from basePlayers inside the loops above would change a list while it is being
			// enumerated.
			foreach (var item in def)
			{
				linedUp.Add(item.Player);
				basePlayers.Remove(item);
				subs.Remove(item);
			}
		}

		/// <summary>
		/// Same three-pass selection as PlaceDefenders, applied to the midfield lines and the
		/// IsMidfielder flag.
		/// </summary>
		public void PlaceMidfielders(ref List<VelmeRex.Core.Models.Player> linedUp, ref List<MatchPlayer> basePlayers, ref List<MatchPlayer> subs, Formation formation)
		{
			var nrMidfielders = 0;
			// Positive-only sum. For "3-2-3-2" this gives 3 + 2 = 5, because the -1 in Line2 is
			// skipped; for "3-3" it gives 0, and nobody is placed.
			if (formation.NrOfPlayersMidfieldLine1 > 0) { nrMidfielders += formation.NrOfPlayersMidfieldLine1; }
			if (formation.NrOfPlayersMidfieldLine2 > 0) { nrMidfielders += formation.NrOfPlayersMidfieldLine2; }
			if (formation.NrOfPlayersMidfieldLine3 > 0) { nrMidfielders += formation.NrOfPlayersMidfieldLine3; }

			var midfielders = new List<MatchPlayer>();
			foreach (var item in basePlayers.Where(x => { return x.Player.IsMidfielder; }))
			{
				if (midfielders.Count < nrMidfielders)
				{
					midfielders.Add(item);
				}
			}

			// When basePlayers has too few flagged midfielders, any remaining base player fills
			// the gap in list order.
			if (midfielders.Count < nrMidfielders)
			{
				foreach (var item in basePlayers)
				{
					if (midfielders.Count < nrMidfielders && !midfielders.Contains(item))
					{
						midfielders.Add(item);
					}
				}
			}

			if (midfielders.Count < nrMidfielders)
			{
				// Subs fill whatever basePlayers could not cover.
				foreach (var item in subs)
				{
					if (midfielders.Count < nrMidfielders && !midfielders.Contains(item))
					{
						midfielders.Add(item);
					}
				}
			}

			// Removing the chosen players from both lists keeps PlaceStrikers from picking them
			// again.
			foreach (var item in midfielders)
			{
				linedUp.Add(item.Player);
				basePlayers.Remove(item);
				subs.Remove(item);
			}
		}

		/// <summary>
		/// Same three-pass selection as PlaceDefenders, applied to the attack lines and the
		/// IsStriker flag. For "4-2-4 A" the quota is 4.
		/// </summary>
		public void PlaceStrikers(ref List<VelmeRex.Core.Models.Player> linedUp, ref List<MatchPlayer> basePlayers, ref List<MatchPlayer> subs, Formation formation)
		{
			var nrStrikers = 0;
			// Positive-only sum of the three attack lines; for "4-5-1" it is 0 + 1 + 0 = 1.
			if (formation.NrOfPlayersAttackLine1 > 0) { nrStrikers += formation.NrOfPlayersAttackLine1; }
			if (formation.NrOfPlayersAttackLine2 > 0) { nrStrikers += formation.NrOfPlayersAttackLine2; }
			if (formation.NrOfPlayersAttackLine3 > 0) { nrStrikers += formation.NrOfPlayersAttackLine3; }

			var strikers = new List<MatchPlayer>();
			foreach (var item in basePlayers.Where(x => { return x.Player.IsStriker; }))
			{
				if (strikers.Count < nrStrikers)
				{
					strikers.Add(item);
				}
			}

			// Unflagged base players fill the remaining striker places in list order.
			if (strikers.Count < nrStrikers)
			{
				foreach (var item in basePlayers)
				{
					if (strikers.Count < nrStrikers && !strikers.Contains(item))
					{
						strikers.Add(item);
					}
				}
			}

			if (strikers.Count < nrStrikers)
			{
				// Subs come last, so a lineup is filled from basePlayers before any sub is used.
				foreach (var item in subs)
				{
					if (strikers.Count < nrStrikers && !strikers.Contains(item))
					{
						strikers.Add(item);
					}
				}
			}

			// Once this commit step has run, basePlayers and subs hold only the players left
			// unplaced by the Place calls made so far.
			foreach (var item in strikers)
			{
				linedUp.Add(item.Player);
				basePlayers.Remove(item);
				subs.Remove(item);
			}
		}
	}
}
