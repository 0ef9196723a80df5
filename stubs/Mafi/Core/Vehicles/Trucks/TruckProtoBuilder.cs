// Stand-in for the game's truck builder (not the game's code): keeps what sets the truck's
// capacity, costs, fuel, group and cargo; the drawing and driving details are taken and dropped.
using System;
using Mafi.Collections;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Entities.Dynamic;
using Mafi.Core.Mods;
using Mafi.Core.PathFinding;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;
using Mafi.Localization;

namespace Mafi.Core.Vehicles.Trucks
{
    public class TruckProtoBuilder
    {
        private readonly ProtoRegistrator m_registrator;

        public TruckProtoBuilder(ProtoRegistrator registrator) { m_registrator = registrator; }

        public TruckProtoBuilderState Start(string name, DynamicEntityProto.ID id) => new TruckProtoBuilderState(m_registrator, name, id);

        public class TruckProtoBuilderState
        {
            private readonly ProtoRegistrator m_registrator;
            private readonly string m_name;
            private readonly DynamicEntityProto.ID m_id;
            private LocStr m_description;
            private EntityCostsTpl m_costs;
            private Duration m_durationToBuild;
            private int m_capacity;
            private Func<FuelTankProtoBuilder, FuelTankProto> m_fuelTank;
            private Option<VehicleGroupProto> m_group;
            private ProductType? m_fixedProductType;
            private readonly Lyst<AttachmentProto> m_attachments = new Lyst<AttachmentProto>();

            public TruckProtoBuilderState(ProtoRegistrator registrator, string name, DynamicEntityProto.ID id)
            {
                m_registrator = registrator;
                m_name = name;
                m_id = id;
            }

            public TruckProtoBuilderState Description(LocStr description) { m_description = description; return this; }
            public TruckProtoBuilderState SetCosts(EntityCostsTpl costs) { m_costs = costs; return this; }
            public TruckProtoBuilderState SetDurationToBuild(Duration duration) { m_durationToBuild = duration; return this; }
            public TruckProtoBuilderState SetCapacity(int capacity) { m_capacity = capacity; return this; }
            public TruckProtoBuilderState SetFuelTank(Func<FuelTankProtoBuilder, FuelTankProto> fuelTank) { m_fuelTank = fuelTank; return this; }
            public TruckProtoBuilderState SetVehicleGroup(VehicleGroupProto group) { m_group = group; return this; }
            public TruckProtoBuilderState SetFixedProductType(ProductType productType) { m_fixedProductType = productType; return this; }
            public TruckProtoBuilderState AddAttachment(AttachmentProto attachment) { m_attachments.Add(attachment); return this; }
            /// <summary>
            /// These setters return the builder without storing their argument, so in this stub the
            /// icon, prefab, size, driving, dumping, wheels, dust, exhaust and sound never reach
            /// the truck; the game's builder keeps them.
            /// </summary>
            public TruckProtoBuilderState SetCustomIconPath(string iconPath) => this;
            public TruckProtoBuilderState SetPrefabPath(string prefabPath) => this;
            public TruckProtoBuilderState SetTransferDurationScale(Fix32 scale) => this;
            public TruckProtoBuilderState SetDumpingDistance(RelTile1f min, RelTile1f max) => this;
            public TruckProtoBuilderState SetSizeInMeters(double x, double y, double z) => this;
            public TruckProtoBuilderState SetWheelDiameter(RelTile1f diameter) => this;
            public TruckProtoBuilderState SetDrivingData(DrivingData drivingData) => this;
            public TruckProtoBuilderState SetPathFindingParams(VehiclePathFindingParams pathFindingParams) => this;
            public TruckProtoBuilderState SetDisruptionByDistance(byte[] disruption) => this;
            public TruckProtoBuilderState SetTerrainContactPointsOffsets(RelTile2f front, RelTile2f back) => this;
            public TruckProtoBuilderState SetSteeringWheelsSubmodelPaths(params string[] paths) => this;
            public TruckProtoBuilderState SetStaticWheelsSubmodelPaths(params string[] paths) => this;
            public TruckProtoBuilderState SetDumpedThicknessByDistanceMeters(float[] thickness) => this;
            public TruckProtoBuilderState AddDustSource(DynamicEntityDustParticlesSpec spec) => this;
            public TruckProtoBuilderState AddExhaustSources(Option<VehicleExhaustParticlesSpec> spec) => this;
            public TruckProtoBuilderState SetEngineSound(string soundPath) => this;

            public TruckProto BuildAndAdd()
            {
                Option<FuelTankProto> tank = m_fuelTank == null || m_registrator.DisableVehicleFuelConsumption
                    ? Option<FuelTankProto>.None : m_fuelTank(m_registrator.FuelTankProtoBuilder);
                var truck = new TruckProto(m_id, new Proto.Str(new LocStr(m_id.Value + "__name", m_name), m_description),
                    m_costs?.MapToEntityCosts(m_registrator) ?? EntityCosts.None, m_durationToBuild, new Quantity(m_capacity), tank,
                    m_group, m_fixedProductType, m_attachments.ToImmutableArray());
                return m_registrator.PrototypesDb.Add(truck);
            }
        }
    }
}
