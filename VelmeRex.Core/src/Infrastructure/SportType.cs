/*
 * Sports with fixed numeric values: field hockey 0, football 1.
 */
namespace VelmeRex.Core.Infrastructure
{
	public enum SportType
	{
		FieldHockey = 0, Football = 1
	}
}
