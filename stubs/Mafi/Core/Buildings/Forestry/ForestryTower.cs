// Stand-in for the game's forestry tower (not the game's code): its area, the forestry designations in
// it, its trees and the growth at which its harvesters cut them.
using System.Collections.Generic;
using Mafi.Collections;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Buildings.Towers;
using Mafi.Core.Entities;
using Mafi.Core.Entities.Static;
using Mafi.Core.Terrain;
using Mafi.Core.Vehicles;

namespace Mafi.Core.Buildings.Forestry
{
    public class ForestryTower : Entity, IAreaManagingTower, IEntityAssignedWithVehicles, IStaticEntity
    {
        /// <summary>The cut percentage that means trees are not cut.</summary>
        public static readonly Percent NO_CUT_AT = Percent.Zero;

        public new ForestryTowerProto Prototype => (ForestryTowerProto)base.Prototype;
        public PolygonTerrainArea2i Area { get; set; }
        /// <summary>The origins of the forestry designations in the area.</summary>
        public Lyst<Tile2i> ManagedDesignations { get; } = new Lyst<Tile2i>();
        public Lyst<Tile2i> Trees { get; } = new Lyst<Tile2i>();
        public Percent TargetHarvestPercent { get; set; } = Percent.Hundred;
        public IReadOnlyCollection<Vehicle> AllVehicles { get; } = new Lyst<Vehicle>();
        public ulong ZoneMask { get; }
        public Tile2f Position2f => Area.BoundingBoxCenter.CenterTile2f;

        public ForestryTower(EntityId id, ForestryTowerProto prototype, LogisticsZonesManager zonesManager) : base(id, prototype)
        {
            int size = prototype.Area.InitialSize.Value;
            Area = new PolygonTerrainArea2i(ImmutableArray.Create(new Tile2i(0, 0), new Tile2i(size, 0), new Tile2i(size, size), new Tile2i(0, size)));
            ZoneMask = zonesManager.DefaultZone.Mask;
        }
    }
}
