/*
 * Match phases with explicit values; Finished is 1, so numeric order is not chronological.
 */
namespace VelmeRex.Core.Models
{
    public enum MatchStatus
    {
        Planned = 0,
        Finished = 1,
        FirstHalf = 2,
        HalfTime = 3,
        SecondHalf = 4
    }
}
