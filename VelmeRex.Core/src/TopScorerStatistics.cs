/*
 * Holds a player's goal count together with a formatted text of it.
 */
namespace VelmeRex.Core
{
	public class TopScorerStatistics
	{
		public TopScorerStatistics ()
		{
		}

		public int Goals {get;set;}
		public Models.Player Player {get;set;}
		public string FormattedGoals {get;set;}
	}
}
