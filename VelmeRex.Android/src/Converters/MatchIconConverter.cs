/*
 * Maps a match type to a ball drawable resource id for MvvmCross data binding, with its own icon
 * for Competition and for Cup.
 */
using System;
using System.Globalization;
using Android.Graphics;
using Cirrious.CrossCore.Converters;
using VelmeRex.Core.Models;

namespace VelmeRex.Android.Converters
{
	/// <summary>
	/// Unlisted match types get the plain ball icon.
	/// </summary>
	public class MatchIconConverter : MvxValueConverter<MatchType, int>
	{
		protected override int Convert(MatchType value, Type targetType, object parameter, CultureInfo culture)
		{
			switch (value)
			{
				case MatchType.Competition:
                    // Competition uses the outlined ball and Cup the filled one.
                    return Resource.Drawable.ball_img_outlined;
                case MatchType.Cup:
                    return Resource.Drawable.ball_img_filled;
				default:
					return Resource.Drawable.ball_img;
			}
		}

	}
}
