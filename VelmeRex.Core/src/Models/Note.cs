/*
 * Stored text note tied to a match at a given minute.
 */
using VelmeRex.Core.Converters;
using SQLite.Net.Attributes;

namespace VelmeRex.Core.Models
{
    public class Note
    {
        public Note()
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

        public string Text
        {
            get;
            set;
        }

        public int Minute
        {
            get;
            set;
        }

        [Ignore]
        public string FormattedMinute
        {
            get
            {
                // Unlike MatchEvent, which pads its own minute, a note passes its minute to
                // MinutesConverter with false as the second argument.
                return   MinutesConverter.GetFormattedMinute(this.Minute, false);
            }
        }
    }
}
