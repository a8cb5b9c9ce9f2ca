/*
 * Platforms with explicit values: Android 0, iOS 2, nothing at 1.
 */
namespace VelmeRex.Core.Infrastructure
{
	public enum Platform
	{
		Android = 0, 
		iOS = 2
	}
}
