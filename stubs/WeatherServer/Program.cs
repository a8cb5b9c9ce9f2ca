// Stand-in for the weather web service that VelmeRex.Core's WeatherService calls (current weather
// at /weather as JSON, the daily forecast at /forecast/daily with mode=xml as XML), which cannot
// be reached here. Same paths and formats; it answers for the cities in cities.json only (404 for
// any other) with weather made from each city's figures and the date, so the same day always gets
// the same weather. It listens on 127.0.0.1 only:
//   dotnet run --project stubs/WeatherServer -- --urls http://127.0.0.1:5080
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Xml.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

WeatherServer.Create(args).Run();

public class City
{
    public string Name { get; set; }
    public string Country { get; set; }
    public string[] CountryNames { get; set; }
    public double Lat { get; set; }
    public double Lon { get; set; }
    public double MeanC { get; set; }
    public double SwingC { get; set; }
    public string[] Icons { get; set; }
}

public static class WeatherServer
{
    public const string DefaultUrl = "http://127.0.0.1:5080";

    private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    // Icon code (without d/n) -> condition id, main, description, cloud cover, temperature shift.
    private static readonly Dictionary<string, (int Id, string Main, string Description, int Clouds, double Shift)> Conditions = new()
    {
        ["01"] = (800, "Clear", "clear sky", 0, 2.0),
        ["02"] = (801, "Clouds", "few clouds", 20, 1.0),
        ["03"] = (802, "Clouds", "scattered clouds", 40, 0.0),
        ["04"] = (803, "Clouds", "broken clouds", 75, -1.0),
        ["09"] = (521, "Rain", "shower rain", 90, -2.0),
        ["10"] = (500, "Rain", "light rain", 90, -1.5),
        ["11"] = (211, "Thunderstorm", "thunderstorm", 90, 1.0),
        ["13"] = (601, "Snow", "snow", 90, -3.0),
        ["50"] = (701, "Mist", "mist", 75, -1.0),
    };

    /// <summary>Builds the server; the address comes from --urls (default 127.0.0.1:5080) and must be on 127.0.0.1.</summary>
    public static WebApplication Create(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        var urls = builder.Configuration["urls"] ?? DefaultUrl;
        if (urls.Split(';').Any(u => new Uri(u).Host != "127.0.0.1"))
            throw new ArgumentException("The weather server listens on 127.0.0.1 only: " + urls);
        builder.WebHost.UseUrls(urls);
        builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);

        var cities = JsonSerializer.Deserialize<List<City>>(
            File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "cities.json")),
            new JsonSerializerOptions { PropertyNameCaseInsensitive = true });

        var app = builder.Build();
        // Only q, and cnt for the forecast, are read, and any other query parameter is ignored.
        // Temperatures are therefore always in Kelvin, whereas the public service converts them
        // when units is set.
        app.MapGet("/weather", (string q) =>
        {
            var city = Find(cities, q);
            return city == null ? NotFound() : Results.Json(Current(city, DateTime.Now));
        });
        app.MapGet("/forecast/daily", (string q, int? cnt) =>
        {
            var city = Find(cities, q);
            return city == null
                ? NotFound()
                : Results.Text(Forecast(city, DateTime.Today, Math.Clamp(cnt ?? 7, 1, 16)), "application/xml");
        });
        return app;
    }

    /// <summary>q is "City,Country": the country as its code or one of its names; an empty country matches any.</summary>
    public static City Find(List<City> cities, string q)
    {
        var parts = (q ?? string.Empty).Split(',');
        var name = parts[0].Trim();
        var country = parts.Length > 1 ? parts[1].Trim() : string.Empty;
        return cities.FirstOrDefault(c =>
            string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase)
            && (country.Length == 0
                || string.Equals(c.Country, country, StringComparison.OrdinalIgnoreCase)
                || c.CountryNames.Any(n => string.Equals(n, country, StringComparison.OrdinalIgnoreCase))));
    }

    private static IResult NotFound() =>
        Results.Json(new { cod = "404", message = "city not found" }, statusCode: StatusCodes.Status404NotFound);

    private static int DayNumber(DateTime date) => (int)(date.Date - new DateTime(2000, 1, 1)).TotalDays;

    private static int Mod(int value, int by) => ((value % by) + by) % by;

    /// <summary>The day's icon code ("10d") and day temperature in Celsius.</summary>
    public static (string Icon, double DayC) Day(City city, DateTime date)
    {
        var n = DayNumber(date);
        var icon = city.Icons[Mod(n, city.Icons.Length)].Substring(0, 2);
        var seasonal = city.MeanC + city.SwingC * Math.Cos(2 * Math.PI * (date.DayOfYear - 200) / 365.25);
        var wobble = (Mod(n * 37 + (int)(city.Lat * 10), 7) - 3) * 0.4;
        var dayC = seasonal + Conditions[icon].Shift + wobble;
        // Snow only when it freezes, rain otherwise.
        if (icon == "13" && dayC > 2)
            icon = "10";
        else if ((icon == "10" || icon == "09") && dayC < -1)
            icon = "13";
        return (icon + "d", dayC);
    }

    private static double K(double celsius) => Math.Round(celsius + 273.15, 2);

    private static string F(double value) => value.ToString("0.##", Inv);

    public static object Current(City city, DateTime now)
    {
        var (icon, dayC) = Day(city, now);
        // Coolest before dawn, warmest mid-afternoon; a night icon outside 07:00-20:00.
        var tempC = dayC - 3.5 * (1 - Math.Cos(2 * Math.PI * (now.Hour - 15) / 24.0));
        if (now.Hour < 7 || now.Hour >= 20)
            icon = icon.Substring(0, 2) + "n";
        var condition = Conditions[icon.Substring(0, 2)];
        var n = DayNumber(now);
        return new
        {
            coord = new { lon = city.Lon, lat = city.Lat },
            weather = new[] { new { id = condition.Id, main = condition.Main, description = condition.Description, icon } },
            @base = "stations",
            main = new
            {
                temp = K(tempC),
                pressure = 1000 + Mod(n * 17, 30),
                humidity = 60 + Mod(n * 13, 35),
                temp_min = K(tempC - 1.2),
                temp_max = K(tempC + 1.4),
            },
            wind = new { speed = Math.Round(2 + Mod(n * 7, 9) * 0.7, 1), deg = Mod(n * 53 + (int)(city.Lat * 10), 360) },
            clouds = new { all = condition.Clouds },
            dt = new DateTimeOffset(now).ToUnixTimeSeconds(),
            sys = new { country = city.Country },
            name = city.Name,
            cod = 200,
        };
    }

    public static string Forecast(City city, DateTime today, int count)
    {
        var forecast = new XElement("forecast");
        for (var i = 0; i < count; i++)
        {
            var date = today.AddDays(i);
            var (icon, dayC) = Day(city, date);
            var condition = Conditions[icon.Substring(0, 2)];
            var n = DayNumber(date);
            forecast.Add(new XElement("time", new XAttribute("day", date.ToString("yyyy-MM-dd", Inv)),
                new XElement("symbol", new XAttribute("number", condition.Id), new XAttribute("name", condition.Description), new XAttribute("var", icon)),
                new XElement("precipitation", condition.Main == "Clouds" || condition.Main == "Clear" || condition.Main == "Mist"
                    ? null
                    : new object[] { new XAttribute("value", F(0.4 + Mod(n * 11, 8) * 0.9)), new XAttribute("type", condition.Main == "Snow" ? "snow" : "rain") }),
                new XElement("windDirection", new XAttribute("deg", Mod(n * 53 + (int)(city.Lat * 10), 360))),
                new XElement("windSpeed", new XAttribute("mps", F(2 + Mod(n * 7, 9) * 0.7))),
                new XElement("temperature",
                    new XAttribute("day", F(K(dayC))),
                    new XAttribute("min", F(K(dayC - 6.5))),
                    new XAttribute("max", F(K(dayC + 1.0))),
                    new XAttribute("night", F(K(dayC - 5.5))),
                    new XAttribute("eve", F(K(dayC - 1.5))),
                    new XAttribute("morn", F(K(dayC - 4.0)))),
                new XElement("pressure", new XAttribute("unit", "hPa"), new XAttribute("value", 1000 + Mod(n * 17, 30))),
                new XElement("humidity", new XAttribute("value", 60 + Mod(n * 13, 35)), new XAttribute("unit", "%")),
                new XElement("clouds", new XAttribute("value", condition.Description), new XAttribute("all", condition.Clouds), new XAttribute("unit", "%"))));
        }

        var data = new XElement("weatherdata",
            new XElement("location",
                new XElement("name", city.Name),
                new XElement("country", city.Country),
                new XElement("location", new XAttribute("latitude", F(city.Lat)), new XAttribute("longitude", F(city.Lon)))),
            forecast);
        return "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n" + data;
    }
}
