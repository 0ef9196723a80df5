// Stand-in for the game's editable map (not the game's code): its size.
namespace Mafi.Core.Terrain.Generation
{
    public class WorldRegionMap
    {
        public RelTile2i Size { get; private set; }

        public WorldRegionMap(RelTile2i size) { Size = size; }

        public void SetMapSize(RelTile2i size) => Size = size;
    }
}
