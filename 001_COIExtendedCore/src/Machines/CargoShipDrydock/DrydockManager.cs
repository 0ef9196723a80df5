/*
 * Turns the virtual cargo ship product into cargo depot progress. As an IVirtualBufferProvider it
 * hands out one unbounded buffer for that product. On every simulation update it empties whatever
 * has been put into the buffer and reports the amount to CargoDepotManager as ships both found and
 * repaired. The product, buffer, provided products, depot manager and loop events are written and
 * read back in one fixed order, so SerializeData and DeserializeData must change together.
 */
using Mafi;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core;
using Mafi.Core.Entities;
using Mafi.Core.Entities.Static;
using Mafi.Core.Products;
using Mafi.Core.Buildings.Cargo.Modules;
using Mafi.Core.Simulation;
using Mafi.Serialization;

namespace COIExtended.Core.Machines.CargoShipDrydock
{
    [GlobalDependency(RegistrationMode.AsEverything)]
    public class DrydockManager : IVirtualBufferProvider
    {
        private readonly CargoDepotManager m_depotManager;
        private readonly ISimLoopEvents m_simLoopEvents;
        private readonly ProductProto m_cargoShip;
        private readonly ProductBuffer m_cargoShipBuffer;
        public ImmutableArray<ProductProto> ProvidedProducts { get; private set; }

        public DrydockManager(
            CargoDepotManager depotManager,
            ISimLoopEvents simLoopEvents,
            [ProtoDep("Product_Virtual_CargoShip")] ProductProto cargoShip)
        {
            m_depotManager = depotManager;
            m_simLoopEvents = simLoopEvents;
            m_cargoShip = cargoShip;
            // Capacity is Quantity.MaxValue, so the buffer's limit is not what bounds how much can
            // be stored between the per-update drains.
            m_cargoShipBuffer = new ProductBuffer(Quantity.MaxValue, m_cargoShip);
            ProvidedProducts = ImmutableArray.Create(m_cargoShip);
            // Registers checkForNewShips to run on each simulation Update.
            simLoopEvents.Update.Add(this, checkForNewShips);
        }

        private void checkForNewShips()
        {
            if (m_cargoShipBuffer.IsNotEmpty)
            {
                // RemoveAsMuchAs with the full quantity empties the buffer: with 2 ships stored
                // the quantity is 2, both reports receive 2, and the next update finds the buffer
                // empty and does nothing.
                Quantity quantity = m_cargoShipBuffer.RemoveAsMuchAs(m_cargoShipBuffer.Quantity);
                m_depotManager.ReportNewCargoShipFound(quantity.Value);
                m_depotManager.ReportNewCargoShipRepaired(quantity.Value);
            }
        }
        
        /// <summary>
        /// The same buffer is returned whatever entity asks, so all requests share one pool; any
        /// other product gets None.
        /// </summary>
        public Option<IProductBuffer> GetBuffer(ProductProto product, Option<IEntity> entity)
        {
            // Check if requesting CargoShip product
            if (product == m_cargoShip)
                return m_cargoShipBuffer;
           
            return Option<IProductBuffer>.None;
        }

        public static void Serialize(DrydockManager value, BlobWriter writer)
        {
            if (writer.TryStartClassSerialization(value))
            {
                writer.EnqueueDataSerialization(value, s_serializeDataDelayedAction);
            }
        }

        /// <summary>
        /// The field order here must match DeserializeData exactly.
        /// </summary>
        protected virtual void SerializeData(BlobWriter writer)
        {
            writer.WriteGeneric(m_cargoShip);
            ProductBuffer.Serialize(m_cargoShipBuffer, writer);
            ImmutableArray<ProductProto>.Serialize(ProvidedProducts, writer);
            CargoDepotManager.Serialize(m_depotManager, writer);
            writer.WriteGeneric(m_simLoopEvents);
        }

        public static DrydockManager Deserialize(BlobReader reader)
        {
            DrydockManager value;
            if (reader.TryStartClassDeserialization(out value))
            {
                reader.EnqueueDataDeserialization(value, s_deserializeDataDelayedAction);
            }
            return value;
        }

        protected virtual void DeserializeData(BlobReader reader)
        {
            // SetField is used because these fields are readonly; the string names must match the
            // field declarations or loading fails to set them.
            reader.SetField<DrydockManager>(this, "m_cargoShip", reader.ReadGenericAs<ProductProto>());
            reader.SetField<DrydockManager>(this, "m_cargoShipBuffer", ProductBuffer.Deserialize(reader));
            ProvidedProducts = ImmutableArray<ProductProto>.Deserialize(reader);
            reader.SetField<DrydockManager>(this, "m_depotManager", CargoDepotManager.Deserialize(reader));
            reader.SetField<DrydockManager>(this, "m_simLoopEvents", reader.ReadGenericAs<ISimLoopEvents>());
        }

        static DrydockManager()
        {
            s_serializeDataDelayedAction = (obj, writer) => ((DrydockManager)obj).SerializeData(writer);
            s_deserializeDataDelayedAction = (obj, reader) => ((DrydockManager)obj).DeserializeData(reader);
        }

        private static readonly System.Action<object, BlobWriter> s_serializeDataDelayedAction;

        private static readonly System.Action<object, BlobReader> s_deserializeDataDelayedAction;
    }
}
