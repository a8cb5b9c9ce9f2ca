using VelmeRex.Core.Models;

namespace VelmeRex.Core.Services.TeamService
{
    /// <summary>
    /// Contract for reading, creating and saving the Team record.
    /// </summary>
    public interface ITeamService
    {
        Team GetTeam();
        void Create(Team team);
        void Save(Team team);
    }
}
