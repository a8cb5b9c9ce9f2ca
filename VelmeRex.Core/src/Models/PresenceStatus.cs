/*
 * Presence levels numbered implicitly: NotPresent 0, Sub 1, Base 2, unlike MatchPlayerStatus.
 */
namespace VelmeRex.Core.Models
{
    public enum PresenceStatus
    {
        NotPresent,
        Sub,
        Base
    }
}
