/*
 * Per-player tally of green, yellow and red cards. It has no storage attributes and holds only
 * what a caller computes.
 */
namespace VelmeRex.Core.Models.Statistics
{
    public class CardStatistics
    {
        public CardStatistics()
        {
        }

        public int PlayerId
        {
            get;
            set;
        }

        public string PlayerName
        {
            get;
            set;
        }

        public int GreenCards
        {
            get;
            set;
        }

        public int YellowCards
        {
            get;
            set;
        }

        public int RedCards
        {
            get;
            set;
        }
    }
}
