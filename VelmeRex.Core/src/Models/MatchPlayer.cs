/*
 * Stored link between a match and a player, holding that player's status for the match.
 */
using SQLite.Net.Attributes;

namespace VelmeRex.Core.Models
{
    public class MatchPlayer
    {
        public MatchPlayer()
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

        public int PlayerId
        {
            get;
            set;
        }

        /// <summary>
        /// Player and StatusAsText are both unstored and stay empty until a caller fills them after
        /// loading.
        /// </summary>
        [Ignore]
        public Player Player
        {
            get;
            set;
        }

        public MatchPlayerStatus MatchPlayerStatus
        {
            get;
            set;
        }

        [Ignore]
        public string StatusAsText
        {
            get;
            set;
        }
    }
}
