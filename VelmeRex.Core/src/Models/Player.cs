/*
 * Stored squad player with a shirt number, role flags and some display texts. The four role flags
 * are independent booleans, so a player may hold several roles or none.
 */
using SQLite.Net.Attributes;

namespace VelmeRex.Core.Models
{
    public class Player
    {
        public Player()
        {
        }

        [PrimaryKey, AutoIncrement]
        public int Id
        {
            get;
            set;
        }

        /// <summary>
        /// Kept apart from the auto-numbered local Id; nothing here keeps the two in step.
        /// </summary>
        public int RemoteId
        {
            get;
            set;
        }

        public bool IsDeleted
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }

        public int Number
        {
            get;
            set;
        }

        /// <summary>
        /// Not stored; number 7 gives NR 7.
        /// </summary>
        [Ignore]
        public string FormattedNumber
        {
            get
            {
                return "NR " + this.Number;
            }
        }

        public bool IsGoalie
        {
            get;
            set;
        }

        public bool IsDefender
        {
            get;
            set;
        }

        public bool IsMidfielder
        {
            get;
            set;
        }

        public bool IsStriker
        {
            get;
            set;
        }

        public string ShortCutGoalieText
        {
            get;
            set;
        }

        /// <summary>
        /// Not stored; the defender, midfielder and striker texts must be set again after each
        /// load.
        /// </summary>
        [Ignore]
        public string ShortCutDefenderText
        {
            get;
            set;
        }

        [Ignore]
        public string ShortCutMidfielderText
        {
            get;
            set;
        }

        [Ignore]
        public string ShortCutStrikerText
        {
            get;
            set;
        }
    }
}
