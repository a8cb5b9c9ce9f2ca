/*
 * Plain holder for first-time setup answers: team name, location, squad size and half length. It
 * has no storage attributes, so it is not a database row.
 */
namespace VelmeRex.Core.Models
{
    public class InitialSetupContainer
    {
        public InitialSetupContainer()
        {
        }

        public string TeamName
        {
            get;
            set;
        }

        public string CityName
        {
            get;
            set;
        }

        public string CountryName
        {
            get;
            set;
        }

        public int NrOfPlayers
        {
            get;
            set;
        }

        public int HalfDuration
        {
            get;
            set;
        }
    }
}
