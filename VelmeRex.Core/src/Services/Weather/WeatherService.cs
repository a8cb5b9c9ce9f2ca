/*
 * Fetches current weather or a daily forecast for a city and country over HTTP. Each method builds
 * a query URL on Configuration.WeatherUrl, reads the whole response as a string and cuts values
 * out with IndexOf and Substring rather than a JSON or XML parser. Both methods then turn the
 * three-character icon code into a WeatherType through ParseWeatherType. Any exception inside
 * either method, whether from the network or from parsing, is swallowed and returned as null, so
 * callers must check for null.
 */
using System;
using System.Net;
using System.Collections.Generic;
using System.Threading.Tasks;
using VelmeRex.Core.Models;
using VelmeRex.Core.Infrastructure;
using System.IO;
using System.Globalization;

namespace VelmeRex.Core.Services.Weather
{
    public class WeatherService : IWeatherService
    {
        private static Dictionary<string, int> _cache;

        public WeatherService()
        {

        }

        public async Task<Core.Models.Weather> GetCurrentWeather(string city, string country)
        {
            try
            {
                // Placeholder {2} is the base URL, {0} the city and {1} the country, so city
                // "Berlin" and country "DE" give base/weather?q=Berlin,DE plus the app id.
                var url = string.Format("{2}/weather?q={0},{1}&APPID=YOUR_OPENWEATHERMAP_APP_ID",city,country,Configuration.WeatherUrl);

                var request = WebRequest.Create(new Uri(url));
                request.ContentType = "application/json";
                request.Method = "GET";

                var result = new Core.Models.Weather();
                using (var response = await request.GetResponseAsync())
                {
                    using (var reader = new StreamReader(response.GetResponseStream()))
                    {
                        var responseString = reader.ReadToEnd();

                        // The +6 skips the four letters of temp plus the closing quote and the
                        // colon, so for "temp":280.32, the value starts at 2 and runs to the next
                        // comma, giving 280.32. Only the first case-insensitive match of temp is
                        // used.
                        var tempIndex = responseString.IndexOf("temp", StringComparison.OrdinalIgnoreCase)+6;
                        var tempString = responseString.Substring(tempIndex, responseString.IndexOf(',',tempIndex) - tempIndex);
                        // Commas are turned into dots and parsing uses the invariant culture, so
                        // the result does not depend on the device's decimal separator.
                        var tempKelvin = float.Parse(tempString.Replace(",","."), CultureInfo.InvariantCulture);
                       
                        
                        // For "icon":"10d"} the +6 lands on the value's opening quote, and the
                        // substring up to the next } gives "10d" with its quotes, which are
                        // stripped before mapping.
                        var iconIndex = responseString.IndexOf("icon", StringComparison.OrdinalIgnoreCase)+6;
                        var iconString = responseString.Substring(iconIndex, responseString.IndexOf('}',iconIndex) - iconIndex);

                        var type = ParseWeatherType(iconString.Replace("\"",string.Empty).ToLower());

                        result.TempKelvin = tempKelvin;
                        result.Type = type;
                        return result;
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }
        }


        /// <summary>
        /// Returns the forecast for the day that lies days ahead of today on the local clock. It
        /// reads that day's element out of an XML response.
        /// </summary>
        public async Task<Core.Models.Weather> GetForecast(string city, string country,int days)
        {
            try
            {
                // Only values above 14 are turned away here, because the request always asks for
                // 14 days (cnt=14).
                if (days > 14)
                    return null;

                var url = string.Format("{2}/forecast/daily?q={0},{1}&mode=xml&APPID=YOUR_OPENWEATHERMAP_APP_ID&cnt=14", city,country,Configuration.WeatherUrl);

                var request = WebRequest.Create(new Uri(url));
                request.ContentType = "application/json";
                request.Method = "GET";

               
                using (var response = await request.GetResponseAsync())
                {
                    using (var reader = new StreamReader(response.GetResponseStream()))
                    {
                        var responseString = reader.ReadToEnd();

                        var day = DateTime.Now.AddDays(days);

                        // Month and day are padded to two digits, so month 3 and day 7 become 03
                        // and 07, matching the yyyy-MM-dd form of the time element's day
                        // attribute.
                        var daySearch = string.Format("<time day=\"{0}-{1}-{2}\">", day.Year, Convert.ToString(day.Month).PadLeft(2, '0'), Convert.ToString(day.Day).PadLeft(2, '0'));

                        var dayStart = responseString.IndexOf(daySearch, StringComparison.OrdinalIgnoreCase) + daySearch.Length;
                        var dayEnd = responseString.IndexOf("</time>", dayStart, StringComparison.OrdinalIgnoreCase);
                        // dayString is only the text between that opening tag and the next
                        // </time>, so the later searches see just this day's child elements.
                        var dayString = responseString.Substring(dayStart, dayEnd - dayStart);


                        var typeSearch = "var=\"";
                        // Takes only three characters after var=", which is the length of the icon
                        // codes that ParseWeatherType matches.
                        var typeString = dayString.Substring(dayString.IndexOf(typeSearch, StringComparison.OrdinalIgnoreCase) + typeSearch.Length, 3);

                        // The time tag's own day attribute was cut off at dayStart, so the first
                        // day=" found here belongs to a child element. Its quoted value is read up
                        // to the closing quote.
                        var tempSearch = "day=\"";
                        var tempStart = dayString.IndexOf(tempSearch, StringComparison.OrdinalIgnoreCase) + tempSearch.Length;
                        var tempEnd = dayString.IndexOf('\"', tempStart);
                        var tempString = dayString.Substring(tempStart, tempEnd-tempStart);

                        return new Core.Models.Weather
                        {
                            Type = ParseWeatherType(typeString),
                            TempKelvin = float.Parse(tempString.Replace(',','.'),CultureInfo.InvariantCulture)
                        };
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        

        /// <summary>
        /// Maps icon codes to WeatherType; the d and n variants of each code give the same type.
        /// Any code not listed, including upper-case input from GetForecast, falls back to Clear.
        /// </summary>
        private WeatherType ParseWeatherType(string value)
        {
            switch (value)
            {
                case "01d":
                case "01n":
                    return WeatherType.Clear;
                case "02d":
                case "02n":
                    return WeatherType.FewClouds;
                case "03d":
                case "03n":
                    return WeatherType.ScatterdClouds;
                case "04d":
                case "04n":
                    return WeatherType.BrokenClouds;
                case "09d":
                case "09n":
                    return WeatherType.ShowerRain;
                case "10d":
                case "10n":
                    return WeatherType.Rain;
                case "11d":
                case "11n":
                    return WeatherType.ThunderStorm;
                case "13d":
                case "13n":
                    return WeatherType.Snow;
                case "50d":
                case "50n":
                    return WeatherType.Mist;
                default:
                    return WeatherType.Clear;
            }
            
        }
    }
}
