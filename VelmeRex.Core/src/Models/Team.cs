/*
 * Stored team record with squad size, default half length, home location and preferred temperature
 * unit. It also carries a RemoteId separate from the local Id.
 */
using VelmeRex.Core.Infrastructure;
using SQLite.Net.Attributes;

namespace VelmeRex.Core.Models
{
    public class Team
    {
        public Team()
        {
        }

        [PrimaryKey, AutoIncrement]
        public int Id
        {
            get;
            set;
        }

        public int RemoteId
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }

        public int NrOfPlayers
        {
            get;
            set;
        }

        /// <summary>
        /// Measured in seconds, not minutes: a 35-minute half is stored as 2100.
        /// </summary>
        public int DefaultHalfDurationInSeconds
        {
            get;
            set;
        }

        public string City
        {
            get;
            set;
        }

        public string Country
        {
            get;
            set;
        }

        public TemperatureUnit TemperatureUnit
        {
            get;
            set;
        }
    }
}
