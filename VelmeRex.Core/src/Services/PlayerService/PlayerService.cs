/*
 * Manages the player roster in the shared database. GetTeam lists non-deleted players sorted by
 * name, ignoring case, and fills in localized position abbreviations. Delete only flags a player,
 * and GetFirstAvailablePlayerNumber picks a shirt number that no stored row uses.
 */
using System.Linq;
using System.Collections.Generic;

using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Models;
using VelmeRex.Core.Services.TextService;

using Cirrious.CrossCore;

namespace VelmeRex.Core.Services.PlayerService
{
	public class PlayerService : IPlayerService
	{
		#region IPlayerService implementation

		public List<Player> GetTeam()
		{
			List<Player> team = DatabaseHelper.Instance.Connection.Table<Player>().Where(x => x.IsDeleted == false).OrderBy(x => x.Name, new CaseInsensitiveComparer()).ToList();

			ITextService textService = Mvx.Resolve<ITextService>();

			string goalieText = textService.GetLocalizedText("ShortcutGoalieText");
			string defenderText = textService.GetLocalizedText("ShortcutDefenderText");
			string midfielderText = textService.GetLocalizedText("ShortcutMidfielderText");
			string strikerText = textService.GetLocalizedText("ShortcutStrikerText");

			// Every player gets the same four strings, fetched once above rather than once per
			// player.
			foreach (var player in team)
			{
				player.ShortCutDefenderText = defenderText;
				player.ShortCutGoalieText = goalieText;
				player.ShortCutMidfielderText = midfielderText;
				player.ShortCutStrikerText = strikerText;
			}
		
			return team;
		}

		public Player GetPlayer(int id)
		{
			return DatabaseHelper.Instance.Connection.Get<Player> (id);
		}

		public Player Create (Player player)
		{
			DatabaseHelper.Instance.Connection.Insert (player);
			return DatabaseHelper.Instance.Connection.Table<Player>().Last ();
		}

		public void Save (Player player)
		{
			DatabaseHelper.Instance.Connection.Update (player);
		}

		public int GetFirstAvailablePlayerNumber()
		{
			// Tries 1 to 98 in order with one count query each; if players hold 1 and 2, the query
			// for 3 returns 0 and 3 is returned.
			for (int i = 1; i < 99; i++) 
			{
				int tempNumber = i;

				// The count covers soft-deleted rows too, so their numbers stay taken.
				if (DatabaseHelper.Instance.Connection.Table<Player> ().Count (x => x.Number == tempNumber) == 0)
				{
					return tempNumber;
				}
			}

			// Reached when 1 to 98 are all in use; 99 is returned without being checked.
			return 99;
		}

		public Player GetNewestPlayer()
		{
			return DatabaseHelper.Instance.Connection.Table<Player> ().Last ();
		}

		public void Delete(Player player)
		{
			player.IsDeleted = true;
			DatabaseHelper.Instance.Connection.Update (player);
		}

		#endregion
	}

	public class CaseInsensitiveComparer: IComparer<string>
	{
		public int Compare (string x, string y)
		{
			return string.Compare (x, y, System.StringComparison.OrdinalIgnoreCase);
		}
	}
}
