// Stand-in for the game's vehicles (not the game's code): its proto, zone, assignment and the
// upgrade it waits for.
using Mafi.Core.Entities;
using Mafi.Core.Entities.Dynamic;

namespace Mafi.Core.Vehicles
{
    public class Vehicle : Entity
    {
        public new DrivingEntityProto Prototype => (DrivingEntityProto)base.Prototype;
        public ulong ZoneMask { get; set; }
        public bool IsEnabled { get; set; } = true;
        public Option<IEntityAssignedWithVehicles> AssignedTo { get; set; }
        /// <summary>The proto this vehicle is to be replaced with, while a replacement task waits for it.</summary>
        public Option<DrivingEntityProto> ReplacementProto { get; set; }

        public Vehicle(EntityId id, DrivingEntityProto prototype, LogisticsZonesManager zonesManager) : base(id, prototype)
        {
            ZoneMask = zonesManager.DefaultZone.Mask;
        }
    }
}
