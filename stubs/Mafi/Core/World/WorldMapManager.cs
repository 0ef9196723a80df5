// Stand-in for the game's world map (not the game's code): holds the game's map.
using Mafi.Serialization;

namespace Mafi.Core.World
{
    [GenerateSerializer]
    public class WorldMapManager
    {
        /// <summary>The map of the game; a new game sets the one its generator made.</summary>
        public WorldMap Map { get; set; } = new WorldMap();
    }
}
