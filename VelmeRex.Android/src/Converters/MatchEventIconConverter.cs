/*
 * Turns a match event into the drawable resource id for its icon so that data binding can show it.
 * Each Ahead/Against pair of event types shares one icon. Fouls and cards pick their icon from the
 * global Configuration.SportType, which is read again on every call. Weather events get their icon
 * from their payload through GetWeatherImage.
 */
using System;
using System.Globalization;
using Android.Graphics;
using Android.Graphics.Drawables;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Converters;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Models;
using Cirrious.MvvmCross.Plugins.File;

namespace VelmeRex.Android.Converters
{
    public class MatchEventIconConverter : MvxValueConverter<MatchEvent, int>
    {
        protected override int Convert(MatchEvent value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null event throws NullReferenceException here, because Type is read without a
            // check.
            switch (value.Type)
            {
                case MatchEventType.CornerAhead:
                case MatchEventType.CornerAgainst:
                    return Resource.Drawable.corner;

                case MatchEventType.FoulAhead:
                case MatchEventType.FoulAgainst:
                    // Football fouls use the foam drawable, and every other sport uses hockeyfoam.
                    return (Configuration.SportType == SportType.Football) ? Resource.Drawable.foam : Resource.Drawable.hockeyfoam;

                case MatchEventType.PenaltyAgainst:
                case MatchEventType.PenaltyAhead:
                    return Resource.Drawable.penalty;

                case MatchEventType.GoalAgainst:
                case MatchEventType.GoalAhead:
                    return Resource.Drawable.gol;

                // Football gets one card icon and every other sport gets the other.
                case MatchEventType.YellowCardAhead:
                case MatchEventType.YellowCardAgainst:
                case MatchEventType.RedCardAhead:
                case MatchEventType.RedCardAgainst:
                    return (Configuration.SportType == SportType.Football) ? Resource.Drawable.card : Resource.Drawable.hockeycard;

                case MatchEventType.Weather:
                    return GetWeatherImage(value);
                // Unlisted event types throw for Football but fall back to the hfoam icon for any
                // other sport, so new types must be added here before they are used in football.
                default:
                    if (Configuration.SportType == SportType.Football) {
                        throw new NotImplementedException();
                    } else {
                        return Resource.Drawable.hfoam;
                    }

            }
        }
            
        /// <summary>
        /// Reads the weather type from the event's pipe-separated payload and maps it to an icon.
        /// Some types share a drawable: ScatterdClouds and BrokenClouds use one, and Snow and
        /// ShowerRain use another.
        /// </summary>
        public int GetWeatherImage(MatchEvent matchEvent)
        {
            var payload = matchEvent.PayLoad.Split('|');
            // Only the first field is parsed. A payload such as "2|x" gives 2, and the rest is
            // ignored. An empty or non-numeric first field makes Convert.ToInt32 throw
            // FormatException.
            switch ((WeatherType)System.Convert.ToInt32(payload[0]))
            {
                case WeatherType.Clear:
                    return Resource.Drawable.wheatherlsd;
                case WeatherType.ScatterdClouds:
                    return Resource.Drawable.weatherplvc_1;
                case WeatherType.FewClouds:
                    return Resource.Drawable.weathermclr;
                case WeatherType.Snow:
                    return Resource.Drawable.weatherprsm;
                case WeatherType.BrokenClouds:
                    return Resource.Drawable.weatherplvc_1;
                case WeatherType.ShowerRain:
                    return Resource.Drawable.weatherprsm;
                case WeatherType.Rain:
                    return Resource.Drawable.weatherrw;
                case WeatherType.ThunderStorm:
                    return Resource.Drawable.wheatherwnd_1;
                // Weather values with no mapping return 0 instead of a drawable id.
                default:
                    return 0;
            }
        }
    }
}
