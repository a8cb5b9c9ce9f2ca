/*
 * Maps a boolean binding value to a drawable resource id: true shows the play icon and false the
 * pause icon.
 */
using System;
using System.Globalization;
using Android.Graphics;
using Cirrious.CrossCore.Converters;

namespace VelmeRex.Android.Converters
{
	public class MatchActionStepConverter : MvxValueConverter<bool, int>
	{
		protected override int Convert(bool value, Type targetType, object parameter, CultureInfo culture)
		{
		    if (value)
		        return Resource.Drawable.play;
		    return Resource.Drawable.pause;
		}

	}
}
