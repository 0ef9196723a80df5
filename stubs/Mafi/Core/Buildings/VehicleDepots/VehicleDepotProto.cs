// Stand-in for the game's vehicle depots (not the game's code): a building and the vehicles it builds.
using Mafi.Collections;
using Mafi.Core.Entities.Dynamic;
using Mafi.Core.Entities.Static;
using Mafi.Core.Entities.Static.Layout;

namespace Mafi.Core.Buildings.VehicleDepots
{
    public class VehicleDepotProto : StaticEntityProto
    {
        public Lyst<DynamicGroundEntityProto> BuildableEntities { get; } = new Lyst<DynamicGroundEntityProto>();

        public VehicleDepotProto(ID id, Str strings, EntityLayout layout, Gfx graphics) : base(id, strings, layout, graphics) { }

        public void AddBuildableEntity(DynamicGroundEntityProto entity) => BuildableEntities.Add(entity);
    }
}
