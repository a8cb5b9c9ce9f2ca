/*
 * Per-match player status with explicit values; Base is 0 here, while PresenceStatus gives Base 2.
 */
namespace VelmeRex.Core.Models
{
	public enum MatchPlayerStatus
	{
		Base = 0,
		Sub = 1,
		Injured = 2,
		NotPresent = 3,
	}
}
