namespace VelmeRex.Core.Services.TeamService
{
    using System.Linq;

    using VelmeRex.Core.Infrastructure;
    using VelmeRex.Core.Models;

    /// <summary>
    /// Team service, responsible for Team related interactions
    /// </summary>
    public class TeamService : ITeamService
	{
        #region CONSTRUCTORS

        /// <summary>
        /// Initializes a new instance of the <see cref="TeamService"/> class.
        /// </summary>
		public TeamService()
		{
		}

        #endregion

        #region METHODS

        /// <summary>
        /// Gets the team.
        /// </summary>
        /// <returns>The team.</returns>
        public Team GetTeam()
        {
            // The whole table is read and the first row is taken as the team, so the app expects
            // at most one stored team; with no rows null is returned.
            var teams = DatabaseHelper.Instance.Connection.Table<Team>().ToList();

            if (teams.Any())
            {
                return teams[0];
            }      

            return null;
        }

        /// <summary>
        /// Create the specified team.
        /// </summary>
        /// <param name="team">Team.</param>
        public void Create(Team team)
        {
            // Insert adds a new row; calling it when a team already exists leaves more than one
            // row, and only the first is ever returned.
            DatabaseHelper.Instance.Connection.Insert(team);
        }

        /// <summary>
        /// Save the specified team.
        /// </summary>
        /// <param name="team">Team.</param>
        public void Save(Team team)
        {
            // Update matches the stored row by its primary key, so the team should be one that was
            // loaded or created first.
            DatabaseHelper.Instance.Connection.Update(team);
        }

        #endregion
    }
}
