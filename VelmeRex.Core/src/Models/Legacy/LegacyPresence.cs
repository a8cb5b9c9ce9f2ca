/*
 * Maps rows of the SQLite table "Presence", each linking a match id and a player id to a present
 * flag.
 */
using Newtonsoft.Json;
using SQLite.Net.Attributes;

namespace VelmeRex.Core.Models.Legacy
{
	[Table("Presence")]
	public class LegacyPresence
	{
		public LegacyPresence ()
		{
		}

		public int Id { get; set; }

		public int MatchId { get; set; }
		
		public int PlayerId { get; set; }

		public bool Present { get; set; }

	}
}
