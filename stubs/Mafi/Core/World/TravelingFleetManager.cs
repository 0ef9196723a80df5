// Stand-in for the game's world map (not the game's code): the fleets travelling the map.
namespace Mafi.Core.World
{
    public class TravelingFleetManager
    {
    }
}
