/*
 * Maps a boolean binding value to a drawable id: chain_selected when true and the plain chain icon
 * when false.
 */
using System;
using System.Globalization;
using Cirrious.CrossCore.Converters;

namespace VelmeRex.Android.Converters
{
	public class OpponentSelectedConverter : MvxValueConverter<bool, int>
	{
		protected override int Convert(bool value, Type targetType, object parameter, CultureInfo culture)
		{
		    if (value)
		        return Resource.Drawable.chain_selected;
		    return Resource.Drawable.chain;
		}
	}
}
