/*
 * Maps a WeatherType to an Android drawable resource id, so an MvvmCross binding can show a
 * weather icon for a weather value.
 */
using System;
using Cirrious.CrossCore.Converters;
using VelmeRex.Core.Models;

namespace VelmeRex.Android.Converters
{
    public class WeatherIconConverter : MvxValueConverter<WeatherType, int>
    {
        protected override int Convert(WeatherType value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            switch (value)
            {
                case WeatherType.ScatterdClouds:
                    return Resource.Drawable.cloudy;
                case WeatherType.ShowerRain:
                    return Resource.Drawable.drizzle;
                case WeatherType.ThunderStorm:
                    return Resource.Drawable.extremeweather;
                case WeatherType.Mist:
                    return Resource.Drawable.fog;
                case WeatherType.Rain:
                    return Resource.Drawable.heavyrain;
                // BrokenClouds reuses the same cloudy drawable as ScatterdClouds, so the two types
                // look identical on screen.
                case WeatherType.BrokenClouds:
                    return Resource.Drawable.cloudy;
                case WeatherType.FewClouds:
                    return Resource.Drawable.partlycloudy;
                case WeatherType.Clear:
                    return Resource.Drawable.sunny;
                // Any value not listed above returns 0, which is not a valid drawable id, so the
                // bound image gets no icon.
                default:
                    return 0;
            }
        }
    }
}
