/*
 * Temperature scale choice; Celcius is value 0 and so the default.
 */
namespace VelmeRex.Core.Models
{
    public enum TemperatureUnit
    {
        Celcius,
        Fahrenheit
    }
}
