using System;
using Cirrious.CrossCore.Converters;
using Cirrious.CrossCore.UI;
using VelmeRex.Core.Models;

namespace VelmeRex.Android.Converters
{
    public class WeatherIconConverter : MvxValueConverter<WeatherType, int>
    {
        protected override int Convert(WeatherType value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            switch (value)
            {
                case WeatherType.Cloudy:
                    return Resource.Drawable.cloudy;
                case WeatherType.Drizzle:
                    return Resource.Drawable.drizzle;
                case WeatherType.ExtremeWeather:
                    return Resource.Drawable.extremeweather;
                case WeatherType.Fog:
                    return Resource.Drawable.fog;
                case WeatherType.HeavyRain:
                    return Resource.Drawable.heavyrain;
                case WeatherType.ModerateRain:
                    return Resource.Drawable.extremeweather;
                case WeatherType.Overcast:
                    return Resource.Drawable.heavyrain;
                case WeatherType.PartlyCloudy:
                    return Resource.Drawable.partlycloudy;
                case WeatherType.Sunny:
                    return Resource.Drawable.sunny;
                default:
                    return 0;
            }
        }
    }
}
