namespace VelmeRex.Core.Infrastructure
{
  public static class Configuration
  {
    public static bool IsTestVersion
    {
      get
      {
        return false;
      }
    }

    /// <summary>
    /// Fixed sport; converters switch text keys on this value.
    /// </summary>
    public static SportType SportType
    {
      get { return SportType.FieldHockey; }
    }

    /// <summary>
    /// Base address of the weather web service; the environment variable VELMEREX_WEATHER_URL
    /// replaces it.
    /// </summary>
    public static string WeatherUrl
    {
      get { return System.Environment.GetEnvironmentVariable("VELMEREX_WEATHER_URL") ?? "http://api.openweathermap.org/data/2.5"; }
    }

  }
}
