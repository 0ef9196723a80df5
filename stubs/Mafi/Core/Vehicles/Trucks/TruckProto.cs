// Stand-in for the game's vehicles (not the game's code): a prototype of a truck; holds what its
// builder was given.
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Entities.Dynamic;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;

namespace Mafi.Core.Vehicles.Trucks
{
    public class TruckProto : DrivingEntityProto
    {
        public Quantity CapacityBase { get; private set; }
        public Quantity Capacity => CapacityBase;
        public Duration CargoPickupDuration { get; private set; } = 2.Seconds();
        public Option<VehicleGroupProto> VehicleGroup { get; }
        public ProductType? FixedProductType { get; }
        public ImmutableArray<AttachmentProto> Attachments { get; } = ImmutableArray<AttachmentProto>.Empty;

        public TruckProto(ID id, Str strings, FuelTankProto fuelTankProto = null) : base(id, strings, fuelTankProto) { }

        public TruckProto(ID id, Str strings, EntityCosts costs, Duration durationToBuild, Quantity capacity, Option<FuelTankProto> fuelTank,
            Option<VehicleGroupProto> vehicleGroup, ProductType? fixedProductType, ImmutableArray<AttachmentProto> attachments)
            : base(id, strings, costs, durationToBuild, fuelTank)
        {
            CapacityBase = capacity;
            VehicleGroup = vehicleGroup;
            FixedProductType = fixedProductType;
            Attachments = attachments;
        }
    }
}
