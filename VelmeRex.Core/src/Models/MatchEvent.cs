/*
 * Stored record of one event in a match, with its type, game minute, wall-clock time and a
 * free-text payload. Display properties are worked out on each read: the side alignment comes from
 * the type, the minute is padded, and the description is built by the shared MatchEventConverter.
 */
using VelmeRex.Core.Converters;
using SQLite.Net.Attributes;
using System;

namespace VelmeRex.Core.Models
{
    public class MatchEvent
    {
        public MatchEvent()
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

        [Ignore]
        public Match Match
        {
            get;
            set;
        }

        public int SecondaryEventId
        {
            get;
            set;
        }

        public int ThirdEventId
        {
            get;
            set;
        }

        public MatchEventType Type
        {
            get;
            set;
        }

        public int Minute
        {
            get;
            set;
        }

        public DateTime DateTime
        {
            get;
            set;
        }

        public string PayLoad
        {
            get;
            set;
        }

        /// <summary>
        /// True only for the eight event types that end in Against, which marks events by the
        /// opponent for the other side of the display; every other type falls to the default case
        /// and gives false.
        /// </summary>
        [Ignore]
        public bool AlignRight
        {
            get
            {
                switch (this.Type)
                {
                    case MatchEventType.GoalAgainst:
                    case MatchEventType.PenaltyAgainst:
                    case MatchEventType.PenaltyCornerAgainst:
                    case MatchEventType.FoulAgainst:
                    case MatchEventType.RedCardAgainst:
                    case MatchEventType.YellowCardAgainst:
                    case MatchEventType.GreenCardAgainst:
                    case MatchEventType.CornerAgainst:
                        {
                            return true;
                        }

                    default:
                    {
                        return false;
                    }
                }
            }
        }

        [Ignore]
        public string FormattedMinute
        {
            get
            {
                // Pads the minute to at least two digits and appends a minute mark: 7 becomes 07',
                // 45 stays 45', and 105 is not cut, giving 105'.
                return (string.Empty + this.Minute).PadLeft(2, '0') + "'";
            }
        }

        [Ignore]
        public string Description
        {
            get
            {
                return MatchEventConverter.Instance.FormattedDescription(this);
            }
        }

        /// <summary>
        /// Not stored; a display flag that callers set.
        /// </summary>
        [Ignore]
        public bool RenderLargeSize
        {
            get;
            set;
        }
    }
}
