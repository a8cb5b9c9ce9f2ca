using System.Collections.Generic;
using VelmeRex.Core.Models;

namespace VelmeRex.Core.Services.Opponents
{
    /// <summary>
    /// Contract for opponent records: list, lookup by id, create, save and delete; Create returns
    /// an Opponent while Save returns nothing.
    /// </summary>
    public interface IOpponentsService
    {
        List<Opponent> GetOpponents();

        Opponent GetOpponent(int id);

        void Save(Opponent opponent);

        void Delete(Opponent opponent);

        Opponent Create(Opponent opponent);
    }
}
