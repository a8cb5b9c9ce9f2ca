using System.Threading.Tasks;
using Cirrious.CrossCore;
using VelmeRex.Core.Infrastructure;

namespace VelmeRex.Core.Services.Weather
{
    /// <summary>
    /// Asynchronous contract for the current weather, or a forecast over a number of days, for a
    /// city and country.
    /// </summary>
    public interface IWeatherService
    {
        Task<Models.Weather> GetCurrentWeather(string city, string country);
        Task<Models.Weather> GetForecast(string city, string country, int days);
    }
}
