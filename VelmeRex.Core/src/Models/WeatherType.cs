/*
 * Weather conditions, implicitly numbered 0 to 8; Clear is value 0 and so the default.
 */
namespace VelmeRex.Core.Models
{
    public enum WeatherType
    {
        Clear,
        FewClouds,
        BrokenClouds,
        ScatterdClouds,
        ShowerRain,
        Rain,
        ThunderStorm,
        Snow,
        Mist
    }
}
