// Stand-in for the game's towers (not the game's code): a building that manages an area.
using Mafi.Core.Entities;
using Mafi.Core.Terrain;

namespace Mafi.Core.Buildings.Towers
{
    public interface IAreaManagingTower : IEntity
    {
        PolygonTerrainArea2i Area { get; }
    }
}
