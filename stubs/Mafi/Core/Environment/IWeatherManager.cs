// Stand-in for the game (not the game's code): the weather.
namespace Mafi.Core.Environment
{
    public interface IWeatherManager
    {
    }
}
