// Stand-in for the game's world map (not the game's code): locations, routes and home.
using System.Collections.Generic;
using System.Linq;
using Mafi.Collections;

namespace Mafi.Core.World
{
    /// <summary>
    /// Keeps the world map's locations, each numbered by its order of addition and indexed by that
    /// id, and the routes between them, skipping a route already listed; a location's neighbours
    /// are read from routes at either end.
    /// </summary>
    public class WorldMap
    {
        private readonly Lyst<WorldMapLocation> m_locations = new Lyst<WorldMapLocation>();
        private readonly Lyst<WorldMapConnection> m_connections = new Lyst<WorldMapConnection>();

        public Vector2i Size { get; set; }
        public WorldMapLocation HomeLocation { get; private set; }
        public IReadOnlyList<WorldMapLocation> Locations => m_locations;
        public Dict<WorldMapLocId, WorldMapLocation> LocationsDict { get; } = new Dict<WorldMapLocId, WorldMapLocation>();
        public IEnumerable<WorldMapConnection> Connections => m_connections;

        /// <summary>Adds a location and gives it the next id.</summary>
        public void AddLocation(WorldMapLocation location, bool addLocationToNavMesh)
        {
            location.Id = new WorldMapLocId(m_locations.Count);
            m_locations.Add(location);
            LocationsDict.Add(location.Id, location);
        }

        /// <summary>Adds the route, unless the two locations are linked already.</summary>
        public void AddConnection(WorldMapLocation location1, WorldMapLocation location2)
        {
            var connection = new WorldMapConnection(location1, location2);
            if (!m_connections.Contains(connection))
                m_connections.Add(connection);
        }

        public void SetHomeLocation(WorldMapLocation location) => HomeLocation = location;

        public IEnumerable<WorldMapLocation> NeighborsOf(WorldMapLocation location)
            => m_connections.Where(c => c.Location1 == location || c.Location2 == location)
                .Select(c => c.Location1 == location ? c.Location2 : c.Location1);
    }
}
