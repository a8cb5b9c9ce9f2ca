/*
 * Stored match record with schedule, venue, type, status and preparation flags, plus display
 * properties built on read. The opponent is stored only as OpponentId, so the Opponent object must
 * be attached after loading before FormattedTitle is read, or that getter throws a
 * NullReferenceException.
 */
using VelmeRex.Core.Converters;
using VelmeRex.Core.Infrastructure;
using SQLite.Net.Attributes;
using System;

namespace VelmeRex.Core.Models
{
    public class Match
    {
        public Match()
        {
        }

        [PrimaryKey, AutoIncrement]
        public int Id
        {
            get;
            set;
        }

        public DateTime Scheduled
        {
            get;
            set;
        }

        public bool HomeMatch
        {
            get;
            set;
        }

        public int Duration
        {
            get;
            set;
        }

        public bool IsDeleted
        {
            get;
            set;
        }

        public int OpponentId
        {
            get;
            set;
        }

        [Ignore]
        public Opponent Opponent
        {
            get;
            set;
        }

        public MatchType MatchType
        {
            get;
            set;
        }

        public MatchStatus MatchStatus
        {
            get;
            set;
        }

        public bool PlayerListCompleted
        {
            get;
            set;
        }

        public bool PreparationCompleted
        {
            get;
            set;
        }

        public int FormationId
        {
            get;
            set;
        }

        /// <summary>
        /// Puts the own team first when HomeMatch is true and the opponent first otherwise; for
        /// example, team Rex at home against an opponent named Oak A gives "Rex - Oak A".
        /// </summary>
        [Ignore]
        public string FormattedTitle
        {
            get
            {
                if (this.HomeMatch)
                {
                    return Session.Instance.TeamName + " - " + this.Opponent.FormattedName;
                }
                else
                {
                    return this.Opponent.FormattedName + " - " + Session.Instance.TeamName;
                }
            }
        }

        [Ignore]
        public string FormattedDate
        {
            get
            {
                // Day and month, then hours and minutes on a 24-hour clock, with no year.
                return this.Scheduled.ToString("dd-MM HH:mm");
            }
        }

        /// <summary>
        /// Plain settable text that the database ignores; it stays null until a caller fills it.
        /// </summary>
        [Ignore]
        public string FormattedResultDescription
        {
            get; set;
        }
    }
}
