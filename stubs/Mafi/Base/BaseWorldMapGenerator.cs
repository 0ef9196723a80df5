// Stand-in for the base game (not the game's code): the world map of a game that no mod gives another;
// home and five locations east of it, each linked to the one before.
using Mafi.Core.World;

namespace Mafi.Base
{
    [GlobalDependency(RegistrationMode.AsEverything)]
    public class BaseWorldMapGenerator : IWorldMapGenerator
    {
        public WorldMap CreateWorldMap()
        {
            var map = new WorldMap { Size = new Vector2i(2000, 2000) };
            WorldMapLocation previous = null;
            for (int i = 0; i <= 5; i++)
            {
                var location = new WorldMapLocation(i == 0 ? "Home island" : "Location " + i, new Vector2i(1000 + 100 * i, 1000));
                map.AddLocation(location, addLocationToNavMesh: false);
                if (previous == null)
                    map.SetHomeLocation(location);
                else
                    map.AddConnection(previous, location);
                previous = location;
            }
            return map;
        }
    }
}
