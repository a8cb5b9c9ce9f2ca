/*
 * Stores and reads match notes through the shared database connection: notes are listed per match
 * with the highest id first, inserted, and removed outright.
 */
using System.Collections.Generic;
using System.Linq;

using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Models;

namespace VelmeRex.Core.Services.Notes
{
	public class NotesService : INotesService
	{
		#region INotesService implementation

		public List<Note> GetNotes(Match match)
		{
			return DatabaseHelper.Instance.Connection.Table<Note>().Where (x => x.MatchId == match.Id).OrderByDescending(x => x.Id).ToList ();
		}

		public Note Create (Note note)
		{
			DatabaseHelper.Instance.Connection.Insert (note);
			// Returns the table's last row, read back after the insert, rather than the object
			// passed in.
			return DatabaseHelper.Instance.Connection.Table<Note> ().Last ();
		}

		public void Delete (Note note)
		{
			DatabaseHelper.Instance.Connection.Delete (note);
		}
		#endregion
	}
}
