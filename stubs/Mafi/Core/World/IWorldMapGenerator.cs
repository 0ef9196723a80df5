// Stand-in for the game's world map (not the game's code): what builds a new game's map.
namespace Mafi.Core.World
{
    public interface IWorldMapGenerator
    {
        WorldMap CreateWorldMap();
    }
}
