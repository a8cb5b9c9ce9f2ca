/*
 * Stores a temperature in kelvin with a weather type, and derives rounded Celsius and Fahrenheit
 * values from it; FormattedTemperature picks one of the two by the session's unit setting and adds
 * a degree sign.
 */
using System;
using SQLite.Net.Attributes;
using VelmeRex.Core.Infrastructure;

namespace VelmeRex.Core.Models
{
    public class Weather
    {
        public Weather()
        {
        }

        public double TempKelvin { get; set; }

        /// <summary>
        /// Ignore keeps this derived value and the two below it out of the SQLite table.
        /// </summary>
        [Ignore]
        public double TempCelcius
        {
            get { return Math.Round(TempKelvin - 273.15); }
        }

        [Ignore]
        public double TempFahrenheit
        {
            get
            {
                // Example: 293.15 K gives 20, times 1.8 is 36, plus 32 is 68 before rounding.
                var temperature = TempKelvin - 273.15;
                temperature = temperature * 1.8;
                temperature = temperature + 32;

                return Math.Round(temperature);
            }
        }

        [Ignore]
        public string FormattedTemperature
        {
            get
            {
                if (Session.Instance.TemperatureUnit == TemperatureUnit.Celcius)
                    return TempCelcius + "°";

                return TempFahrenheit + "°";
            }
        }

        public WeatherType Type { get; set; }
    }
}
