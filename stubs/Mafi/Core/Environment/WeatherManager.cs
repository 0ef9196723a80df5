// Stand-in for the game (not the game's code): the weather; the Tweaks window and HUD are handed it.
namespace Mafi.Core.Environment
{
    public class WeatherManager : IWeatherManager
    {
    }
}
