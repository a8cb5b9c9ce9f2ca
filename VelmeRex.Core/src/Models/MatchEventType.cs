/*
 * Lists the event kinds a match can record, many in Ahead/Against pairs; values are implicit and
 * follow declaration order, so inserting a member renumbers every later one.
 */
namespace VelmeRex.Core.Models
{
	public enum MatchEventType
	{
		FirstHalfStarted,
		SecondHalfStarted,
		GoalAhead,
		GoalAgainst,
		PenaltyCornerAhead,
		PenaltyCornerAgainst,
		PenaltyAhead,
		PenaltyAgainst,
		GreenCardAhead,
		GreenCardAgainst,
		YellowCardAhead,
		YellowCardAgainst,
		RedCardAhead,
		RedCardAgainst,
		HalfTime,
		MatchEnded,
		TimeStoped,
		TimeStarted,
		Custom,
		SwitchFormation,
		MatchStarted,
        SubstitudePlayer,
        ChangePosition,
        CornerAhead,
        CornerAgainst,
        AssistAhead,
        FoulAhead,
        FoulAgainst,
        Weather,
	}
}
