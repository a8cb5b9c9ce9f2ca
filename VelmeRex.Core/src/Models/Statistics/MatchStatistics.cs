/*
 * Label and count pair, one entry in a statistics list; not stored.
 */
namespace VelmeRex.Core.Models.Statistics
{
    public class MatchStatistics
    {
        public MatchStatistics()
        {
        }

        public string Label
        {
            get;
            set;
        }

        public int Count
        {
            get;
            set;
        }
    }
}
