// Stand-in for the game's extra map data (not the game's code).
namespace Mafi.Core.Terrain.Generation
{
    public class WorldRegionMapAdditionalData
    {
    }
}
