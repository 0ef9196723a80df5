// Stand-in for the game's world map (not the game's code): how far a location is known.
namespace Mafi.Core.World
{
    public enum WorldMapLocationState
    {
        Hidden,
        Explored,
        ExploredWithMine,
    }
}
