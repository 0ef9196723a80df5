// Stand-in for the game's vehicle depots (not the game's code): a depot and the upgrades it can make.
using Mafi.Core.Entities;
using Mafi.Core.Entities.Dynamic;
using Mafi.Core.Entities.Static;

namespace Mafi.Core.Buildings.VehicleDepots
{
    public abstract class VehicleDepotBase : Entity, IStaticEntity
    {
        public ulong ZoneMask { get; set; }

        protected VehicleDepotBase(EntityId id, EntityProto prototype) : base(id, prototype) { }

        public abstract bool CanAcceptForUpgrade(DrivingEntityProto currentProto, DrivingEntityProto replacementProto);
    }
}
