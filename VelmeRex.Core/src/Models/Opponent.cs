/*
 * Stored opposing team, identified locally by the auto-numbered Id and also carrying a RemoteId,
 * with deletion kept as the IsDeleted column.
 */
using SQLite.Net.Attributes;

namespace VelmeRex.Core.Models
{
    public class Opponent
    {
        public Opponent()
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

        public bool IsDeleted
        {
            get;
            set;
        }

        public string ClubId
        {
            get;
            set;
        }
        
        public string ClubName
        {
            get;
            set;
        }

        public string TeamName
        {
            get;
            set;
        }

        [Ignore]
        public string FormattedName
        {
            get
            {
                // Joins the club name and team name with one space; string concatenation treats
                // null as empty, so a missing TeamName leaves a trailing space.
                return this.ClubName + " " + this.TeamName;
            }
        }

        /// <summary>
        /// Not stored; it only holds selection state for the user interface.
        /// </summary>
        [Ignore]
        public bool IsSelected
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
    }
}
