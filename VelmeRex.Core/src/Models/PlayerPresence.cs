/*
 * Stored row that records a player's presence for a match.
 */
using SQLite.Net.Attributes;

namespace VelmeRex.Core.Models
{
    public class PlayerPresence
    {
        public PlayerPresence()
        {
        }

        /// <summary>
        /// There is no AutoIncrement, so each Id must be set uniquely before insert.
        /// </summary>
        [PrimaryKey]
        public int Id
        {
            get;
            set;
        }

        public int MatchId
        {
            get;
            set;
        }

        public int PlayerId
        {
            get;
            set;
        }
    }
}
