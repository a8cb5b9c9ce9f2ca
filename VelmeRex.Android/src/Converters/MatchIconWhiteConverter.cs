/*
 * Picks the white ball icon for a match type: outlined for competitions and filled for cups.
 */
using System;
using System.Globalization;
using Android.Graphics;
using Cirrious.CrossCore.Converters;
using VelmeRex.Core.Models;

namespace VelmeRex.Android.Converters
{
	public class MatchIconWhiteConverter : MvxValueConverter<MatchType, int>
	{
		protected override int Convert(MatchType value, Type targetType, object parameter, CultureInfo culture)
		{
			switch (value)
			{
				case MatchType.Competition:
                    return Resource.Drawable.ball_img_outlined_white;
                case MatchType.Cup:
                    return Resource.Drawable.ball_img_filled_white;
				// Every other match type, including any added later, gets the plain white ball.
				default:
					return Resource.Drawable.ball_img_white;
			}
		}

	}
}
