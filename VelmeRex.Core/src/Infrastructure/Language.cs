/*
 * Languages with fixed numeric values: English 0, Dutch 1.
 */
namespace VelmeRex.Core.Infrastructure
{
	public enum Language
	{
		English = 0,
		Dutch = 1
	}
}
