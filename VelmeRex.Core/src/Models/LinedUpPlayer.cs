/*
 * Stored row that places one player at a numbered position in a match line-up, linked through
 * MatchId and PlayerId.
 */
using SQLite.Net.Attributes;

namespace VelmeRex.Core.Models
{
    public class LinedUpPlayer
    {
        public LinedUpPlayer()
        {
        }

        [PrimaryKey, AutoIncrement]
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

        public int Position
        {
            get;
            set;
        }

        public int PlayerId
        {
            get;
            set;
        }

        /// <summary>
        /// Not stored; it stays null until a caller loads the Player that matches PlayerId.
        /// </summary>
        [Ignore]
        public Player Player
        {
            get;
            set;
        }
    }
}
