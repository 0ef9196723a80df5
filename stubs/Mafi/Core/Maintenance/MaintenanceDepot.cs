// Stand-in for the game's maintenance depot (not the game's code): a machine making maintenance.
using Mafi.Core.Entities;
using Mafi.Core.Entities.Static;
using Mafi.Core.Factory.Machines;

namespace Mafi.Core.Maintenance
{
    public class MaintenanceDepot : Machine
    {
        public MaintenanceDepot(EntityId id, MaintenanceDepotProto prototype, TileTransform transform, EntityContext context)
            : base(id, prototype, transform, context) { }
    }
}
