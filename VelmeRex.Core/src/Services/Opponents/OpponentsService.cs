/*
 * Keeps the opponent list in the shared database, with deletion done as a soft delete.
 * GetOpponents filters out flagged rows and sorts by club name, then team name.
 */
using System.Collections.Generic;
using System.Linq;

using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Models;

namespace VelmeRex.Core.Services.Opponents
{
	public class OpponentsService : IOpponentsService
	{
		#region IOpponentsService implementation

		public List<Opponent> GetOpponents ()
		{
			return DatabaseHelper.Instance.Connection.Table<Opponent> ().Where (x => x.IsDeleted == false).OrderBy (x => x.ClubName).ThenBy (x => x.TeamName).ToList ();
		}

		public Opponent GetOpponent(int id)
		{
			return DatabaseHelper.Instance.Connection.Get<Opponent>(id);
		}

		public void Save(Opponent opponent)
		{
			DatabaseHelper.Instance.Connection.Update (opponent);
		}

		public void Delete(Opponent opponent)
		{
			// The row stays in the table, so GetOpponent can still fetch it by id.
			opponent.IsDeleted = true;
			DatabaseHelper.Instance.Connection.Update (opponent);
		}

		public Opponent Create (Opponent opponent)
		{
			DatabaseHelper.Instance.Connection.Insert (opponent);
			return DatabaseHelper.Instance.Connection.Table<Opponent> ().Last ();
		}

		#endregion
	}
}
