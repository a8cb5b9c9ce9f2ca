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
    /// <summary>
    /// Picks the drawable for a match event; several icons depend on Configuration.SportType, so
    /// the result can change when the sport changes.
    /// </summary>
    public class MatchEventIconConverter : MvxValueConverter<MatchEvent, int>
    {
        protected override int Convert(MatchEvent value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null event throws here, because Type is read before any check.
            switch (value.Type)
            {
                // SoccerMen gets one icon set and every other sport gets the other, which also
                // holds for foams and cards below.
                case MatchEventType.GreenToken:
                case MatchEventType.YellowToken:

                    return (Configuration.SportType == SportType.SoccerMen) ? Resource.Drawable.efoam : Resource.Drawable.hfoam;

                case MatchEventType.CornerHome:
                case MatchEventType.CornerAway:
                case MatchEventType.CornerAwayFirstHalf:
                case MatchEventType.CornerAwaySecondHalf:
                    return Resource.Drawable.corner;

                case MatchEventType.FreeKickAway:
                case MatchEventType.FreeKickAwayCenter:
                    return Resource.Drawable.corner_away;

                case MatchEventType.FreeKickHome:
                case MatchEventType.FreeKickHomeCenter:
                    return Resource.Drawable.corner_home;

                case MatchEventType.ReviewVarAway:
                case MatchEventType.ReviewVarHome:
                    return Resource.Drawable.goaldecline;

                case MatchEventType.FoamHome:
                case MatchEventType.FoamAway:
                    return (Configuration.SportType == SportType.SoccerMen) ? Resource.Drawable.foam : Resource.Drawable.hockeyfoam;

                case MatchEventType.InjuryAway:
                case MatchEventType.InjuryHome:
                    return Resource.Drawable.injury;

                case MatchEventType.PenaltyAway:
                case MatchEventType.PenaltyHome:
                    return Resource.Drawable.penalty;

                case MatchEventType.GoalAway:
                case MatchEventType.GoalHome:
                    return Resource.Drawable.gol;

                case MatchEventType.YellowCard:
                case MatchEventType.RedCard:
                    return (Configuration.SportType == SportType.SoccerMen) ? Resource.Drawable.card : Resource.Drawable.hockeycard;

                case MatchEventType.GoalReview:
                    return Resource.Drawable.goal_revision;

                case MatchEventType.Warning:
                    return Resource.Drawable.warning;

                case MatchEventType.PenaltyGrantedVAR:
                    return Resource.Drawable.ic_var_penal_granted;

                case MatchEventType.WeatherCondition:
                    return GetWeatherImage(value);
                // Unlisted event types throw for SoccerMen but fall back to the hfoam icon for any
                // other sport, so new types must be added here before they are used in soccer.
                default:
                    if (Configuration.SportType == SportType.SoccerMen) {
                        throw new NotImplementedException();
                    } else {
                        return Resource.Drawable.hfoam;
                    }

            }
        }
            
        /// <summary>
        /// PayLoad is split on '|' and only the first field is read, so for "3|x" the weather value
        /// is 3. A non-numeric first field throws a FormatException from Convert.ToInt32.
        /// </summary>
        public int GetWeatherImage(MatchEvent matchEvent)
        {
            var payload = matchEvent.PayLoad.Split('|');
            switch ((WeatherType)System.Convert.ToInt32(payload[0]))
            {
                case WeatherType.Cloudy:
                    return Resource.Drawable.weatherncs;
                case WeatherType.Soleado:
                    return Resource.Drawable.wheatherlsd;
                case WeatherType.PartialSun:
                    return Resource.Drawable.weatherplvc_1;
                case WeatherType.MostlyClear:
                    return Resource.Drawable.weathermclr;
                case WeatherType.PartialSnow:
                    return Resource.Drawable.weatherprsm;
                case WeatherType.MostlyCloudy:
                    return Resource.Drawable.weatherplvc_1;
                case WeatherType.ChancesOfRain:
                    return Resource.Drawable.weatherprsm;
                case WeatherType.Rain:
                    return Resource.Drawable.weatherrw;
                case WeatherType.Temperesta:
                    return Resource.Drawable.wheatherwnd_1;
                // Unmatched weather values return 0, which is not a valid Android resource id, so
                // no image is shown.
                default:
                    return 0;
            }
        }
    }
}
