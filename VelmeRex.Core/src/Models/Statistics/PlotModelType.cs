/*
 * Chart kinds for statistics: PieChart, Columm and ColumnStack, numbered 0 to 2.
 */
namespace VelmeRex.Core.Models.Statistics
{
	public enum PlotModelType
	{
		PieChart,
		Columm,
        ColumnStack,
	}
}
