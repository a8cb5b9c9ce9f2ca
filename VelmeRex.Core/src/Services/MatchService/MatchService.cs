/*
 * Reads and writes Match records through the shared connection at DatabaseHelper.Instance. It
 * selects planned or finished matches by type, finds the next and previous match, and counts or
 * lists a match's events. List queries skip soft-deleted rows, sort by Scheduled, and pass the
 * result through LoadOpponents, which attaches each match's Opponent. LoadOpponents also
 * soft-deletes any match whose opponent row is missing and drops it from the result, so these
 * reads can write to the database. Single-match lookups return null instead when the opponent
 * cannot be found.
 */
using System.Collections.Generic;
using System.Linq;

using VelmeRex.Core.Models;
using VelmeRex.Core.Infrastructure;

namespace VelmeRex.Core.Services.MatchService
{
    public class MatchService : IMatchService
    {
        public MatchService()
        {
        }

		public List<Match> GetNewFriendlyMatches() 
		{
			// Planned matches sort ascending so the earliest comes first; the played queries below
			// sort descending so the most recent comes first.
			var matches = DatabaseHelper.Instance.Connection.Table<Match> ()
				.Where (x => x.IsDeleted == false && (int)x.MatchType == (int)Models.MatchType.Friendly && (int)x.MatchStatus == (int)MatchStatus.Planned)
				.OrderBy (x => x.Scheduled).ToList();
			matches = LoadOpponents (matches);
			return matches;
		}
        
        public List<Match> GetPlayedFriendlyMatches()
        {
			var matches = DatabaseHelper.Instance.Connection.Table<Match> ()
				.Where (x => x.IsDeleted == false && (int)x.MatchType == (int)Models.MatchType.Friendly && (int)x.MatchStatus == (int)MatchStatus.Finished)
				.OrderByDescending (x => x.Scheduled).ToList();
			matches = LoadOpponents (matches);
			return matches;
        }
        
        public List<Match> GetNewCompetitionMatches()
        {
			var matches =  DatabaseHelper.Instance.Connection.Table<Match> ()
				.Where (x => x.IsDeleted == false && (int)x.MatchType == (int)Models.MatchType.Competition && (int)x.MatchStatus == (int)MatchStatus.Planned)
				.OrderBy (x => x.Scheduled).ToList();
			matches = LoadOpponents (matches);
			return matches;
        }

		public List<Match> GetPlayedCompetitionMatches() 
		{
			var matches =  DatabaseHelper.Instance.Connection.Table<Match> ()
				.Where (x => x.IsDeleted == false && (int)x.MatchType == (int)Models.MatchType.Competition && (int)x.MatchStatus == (int)MatchStatus.Finished)
				.OrderByDescending (x => x.Scheduled).ToList();
			matches = LoadOpponents (matches);
			return matches;
		}

		public List<Match> GetNewCupMatches()
		{
			var matches =  DatabaseHelper.Instance.Connection.Table<Match> ()
				.Where (x => x.IsDeleted == false && (int)x.MatchType == (int)Models.MatchType.Cup && (int)x.MatchStatus == (int)MatchStatus.Planned)
				.OrderBy (x => x.Scheduled).ToList();
			matches = LoadOpponents (matches);
			return matches;
		}

		public List<Match> GetPlayedCupMatches() {
			var matches =  DatabaseHelper.Instance.Connection.Table<Match> ()
				.Where (x => x.IsDeleted == false && (int)x.MatchType == (int)Models.MatchType.Cup && (int)x.MatchStatus == (int)MatchStatus.Finished)
				.OrderByDescending (x => x.Scheduled).ToList();
			matches = LoadOpponents (matches);
			return matches;
		}
            
        public Match CreateMatch(Match match)
        {
            DatabaseHelper.Instance.Connection.Insert(match);
            // Returns the last row the table yields, with no ordering applied, rather than the
            // match object that was passed in.
            return DatabaseHelper.Instance.Connection.Table<Match>().Last();
        }

		public void DeleteMatch(Match match) 
		{
			// Soft delete: the row stays in the table, but every query in this class that filters
			// on IsDeleted leaves it out.
			match.IsDeleted = true;
			DatabaseHelper.Instance.Connection.Update (match);
		}
            
		public Match GetMatch(int id)
		{
			var match = DatabaseHelper.Instance.Connection.Get<Match>(id);
            
            try
            {
                // First throws when no opponent has this id; the catch turns that into a null
                // result for the whole match.
                match.Opponent = DatabaseHelper.Instance.Connection.Table<Opponent>().First(x => x.Id == match.OpponentId);
            } 
            catch (System.Exception)
            {
                //The Opponent has been deleted
                return null;
            }
			return match;
		}
            
        public void SaveMatch(Match match)
        {

			DatabaseHelper.Instance.Connection.Update (match);
        }

		public Match GetNextMatch() 
		{
			// Looks across all match types and picks the earliest planned, non-deleted match. The
			// result stays null when there is none.
			Match retMatch = null;
			var matches = DatabaseHelper.Instance.Connection.Table<Match> ()
				.Where(x => (int)x.MatchStatus == (int)MatchStatus.Planned && x.IsDeleted == false)
				.OrderBy (x => x.Scheduled);
			if (matches.Any()) 
			{
				retMatch = matches.First ();
			}
			if (retMatch != null) 
			{
				try {
					// A missing opponent makes the method return null even though a planned match
					// exists.
					retMatch.Opponent = DatabaseHelper.Instance.Connection.Table<Opponent>()
						.First(x => x.Id == retMatch.OpponentId);
				} 
				catch (System.Exception) 
				{
					//The Opponent has been deleted
					return null;
				}
			}
			return retMatch;
		}

		public Match GetPreviousMatch() 
		{
			Match retMatch = null;
			// The previous match is the one owning the last MatchEnded event in table order, not by
			// schedule, among the matches not deleted.
			var deletedMatchIds = DatabaseHelper.Instance.Connection.Table<Match> ()
				.Where(x => x.IsDeleted == true).ToList().Select(x => x.Id).ToList();
			// Events whose MatchId belongs to a soft-deleted match are excluded through the id
			// list built above.
			var matchEvents = DatabaseHelper.Instance.Connection.Table<MatchEvent> ()
				.Where(x => (int)x.Type == (int)MatchEventType.MatchEnded && !deletedMatchIds.Contains(x.MatchId));
			if (matchEvents.Any()) 
			{
				// GetMatch already attaches the opponent. If it returns null, the property access
				// below throws, and the catch returns null as well.
				retMatch = GetMatch (matchEvents.Last ().MatchId);
				try {
					retMatch.Opponent = DatabaseHelper.Instance.Connection.Table<Opponent>()
						.First(x => x.Id == retMatch.OpponentId);
				} 
				catch (System.Exception) 
				{
					//The Opponent has been deleted
					return null;
				}
			}
			return retMatch;
		}

		public int GetGoalsAheadCountForMatch(Match match) 
		{
			// Counts only GoalAhead events of this match; GoalAgainst events are counted separately
			// below.
			return DatabaseHelper.Instance.Connection.Table<MatchEvent> ()
					.Count (x => x.MatchId == match.Id && (int) x.Type == (int) MatchEventType.GoalAhead);
		}

		public int GetGoalsAgainstCountForMatch(Match match) 
		{
			return DatabaseHelper.Instance.Connection.Table<MatchEvent> ()
					.Count (x => x.MatchId == match.Id && (int) x.Type == (int) MatchEventType.GoalAgainst);
		}

		/// <summary>
		/// Goals for both sides are returned in table order; callers tell them apart by Type.
		/// </summary>
		public List<MatchEvent> GetGoalsForMatch(Match match) 
		{
			return DatabaseHelper.Instance.Connection.Table<MatchEvent> ()
				.Where (x => x.MatchId == match.Id && ((int) x.Type == (int) MatchEventType.GoalAhead || (int) x.Type == (int) MatchEventType.GoalAgainst)).ToList ();
		}

		/// <summary>
		/// Green, yellow and red cards for both sides are returned in table order.
		/// </summary>
		public List<MatchEvent> GetCardsForMatch(Match match) 
		{
			return DatabaseHelper.Instance.Connection.Table<MatchEvent> ()
				.Where (x => 
					x.MatchId == match.Id && 
					((int) x.Type == (int) MatchEventType.GreenCardAhead || 
					 (int) x.Type == (int) MatchEventType.GreenCardAgainst ||
					 (int) x.Type == (int) MatchEventType.YellowCardAhead ||
					 (int) x.Type == (int) MatchEventType.YellowCardAgainst ||
					 (int) x.Type == (int) MatchEventType.RedCardAhead ||
					 (int) x.Type == (int) MatchEventType.RedCardAgainst)).ToList ();
		}

		#region Private Methods

		/// <summary>
		/// Keeps the input order and returns only the matches whose opponent was found. A match
		/// with no opponent row is soft-deleted and dropped. A match whose lookup throws is dropped
		/// without being deleted. For example, with opponents 1, 2 and 9 where 9 does not exist,
		/// the first two matches are returned and the third is flagged IsDeleted.
		/// </summary>
		private List<Match> LoadOpponents(List<Match> matches) 
		{
			var matchesWithOpponent = new List<Match> ();
			foreach (var match in matches) {
				try 
				{
					var opponents = DatabaseHelper.Instance.Connection.Table<Opponent>()
						.Where(x => x.Id == match.OpponentId);
					if (opponents != null && opponents.Any ()) 
					{
						match.Opponent = opponents.First ();
						matchesWithOpponent.Add (match);
					} 
					else 
					{
						DeleteMatch (match);
					}
				}

				catch (System.Exception)
				{
						// Maybe the opponent is deleted => opponent relation fails => match has no opponent
				}
			}
			return matchesWithOpponent;
		}

		#endregion
	}
}
