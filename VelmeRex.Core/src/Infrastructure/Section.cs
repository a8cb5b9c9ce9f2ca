/*
 * App sections with fixed values, named in RequestedPresentation attributes.
 */
namespace VelmeRex.Core.Infrastructure
{
	public enum Section
	{
		FirstRun = 0,
		Main = 1, 
		MatchAction = 2,
		PlayedMatch = 3
	}
}
