using System.Collections.Generic;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Models;

namespace VelmeRex.Core.Services.PlayerService
{
    /// <summary>
    /// Contract for the team's player records: list, lookup by id, create, save and delete, plus
    /// the first available player number and the newest player.
    /// </summary>
    public interface IPlayerService
    {
        List<Player> GetTeam();

        Player GetPlayer(int id);

        Player Create(Player player);

        void Save(Player player);

        void Delete(Player player);

        int GetFirstAvailablePlayerNumber();

        Player GetNewestPlayer();
    }
}
