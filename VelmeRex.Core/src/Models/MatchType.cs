/*
 * Kinds of match; the statistics methods accept it as a nullable argument.
 */
namespace VelmeRex.Core.Models
{
    public enum MatchType
    {
        Competition,
        Friendly,
        Cup
    }
}
