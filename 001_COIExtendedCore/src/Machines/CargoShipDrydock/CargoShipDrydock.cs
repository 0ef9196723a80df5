/*
 * A machine entity for the cargo ship drydock that adds no simulation logic to Machine beyond
 * opting into virtual limited buffers, plus the static Serialize/Deserialize pair. Both run in two
 * phases: the static method registers the object with the writer or reader, then queues the
 * instance data step through a delegate cached in the static constructor, so field data is handled
 * later than the call itself.
 */
using Mafi;
using Mafi.Core;
using Mafi.Core.Entities;
using Mafi.Core.Entities.Animations;
using Mafi.Core.Entities.Static;
using Mafi.Core.Factory.Machines;
using Mafi.Core.Maintenance;
using Mafi.Core.Population;
using Mafi.Core.Prototypes;
using Mafi.Core.Vehicles;
using Mafi.Collections.ImmutableCollections;
using Mafi.Serialization;

namespace COIExtended.Core.Machines.CargoShipDrydock
{
    [GenerateSerializer(false, null, 0)]
    public class CargoShipDrydock : Machine
    {
        /// <summary>
        /// With this true the base Machine works with virtual limited buffers; DrydockManager is
        /// the IVirtualBufferProvider that serves the virtual cargo ship product.
        /// </summary>
        protected override bool UsesVirtualLimitedBuffers => true;

        public CargoShipDrydock(
            EntityId id,
            CargoShipDrydockProto proto,
            TileTransform transform,
            EntityContext context,
            VirtualBuffersMap virtualBuffersMap,
            IUnityConsumerFactory unityConsumerFactory,
            UnlockedProtosDb unlockedProtosDb,
            IVehicleBuffersRegistry vehicleBuffersRegistry,
            IEntityMaintenanceProvidersFactory maintenanceProvidersFactory,
            IAnimationStateFactory animationStateFactory)
            : base(
                id,
                proto,
                transform,
                context,
                virtualBuffersMap,
                unlockedProtosDb,
                vehicleBuffersRegistry,
                maintenanceProvidersFactory,
                animationStateFactory)
        {
        }

        public static void Serialize(CargoShipDrydock value, BlobWriter writer)
        {
            // Data is queued only when the writer starts this object's serialization here;
            // otherwise the call writes nothing further.
            if (writer.TryStartClassSerialization(value))
            {
                writer.EnqueueDataSerialization(value, s_serializeDataDelayedAction);
            }
        }

        public static CargoShipDrydock Deserialize(BlobReader reader)
        {
            CargoShipDrydock value;
            if (reader.TryStartClassDeserialization(out value))
            {
                // The instance is returned before its queued data has been read, so its fields are
                // not final when Deserialize returns.
                reader.EnqueueDataDeserialization(value, s_deserializeDataDelayedAction);
            }
            return value;
        }

        /// <summary>
        /// Builds the two casting delegates once so every Serialize and Deserialize call reuses
        /// them.
        /// </summary>
        static CargoShipDrydock()
        {
            s_serializeDataDelayedAction = (obj, writer) =>
                ((CargoShipDrydock)obj).SerializeData(writer);
            s_deserializeDataDelayedAction = (obj, reader) =>
                ((CargoShipDrydock)obj).DeserializeData(reader);
        }

        private static readonly System.Action<object, BlobWriter> s_serializeDataDelayedAction;

        private static readonly System.Action<object, BlobReader> s_deserializeDataDelayedAction;
    }
}
