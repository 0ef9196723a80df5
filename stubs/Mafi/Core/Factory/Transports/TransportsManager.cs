// Stand-in for the game's conveyors manager (not the game's code): the built conveyors.
using System.Collections.Generic;
using System.Linq;
using Mafi.Core.Entities;
using Mafi.Serialization;

namespace Mafi.Core.Factory.Transports
{
    public class TransportsManager
    {
        private readonly EntitiesManager m_entitiesManager;

        public TransportsManager(EntitiesManager entitiesManager)
        {
            m_entitiesManager = entitiesManager;
        }

        public IEnumerable<Transport> Transports => m_entitiesManager.GetAllEntitiesOfType<Transport>().ToArray();

        /// <summary>Removes the transport that a small building is placed on.</summary>
        public void CutOutTransportForMiniZipper(CanPlaceMiniZipperAtResult result) => m_entitiesManager.Remove(result.Transport);

        /// <summary>Whether the entity is a transport (or a transport's pillar) that placement may overlap.</summary>
        public bool IgnoreTransportsAndPillars(EntityId id) => m_entitiesManager.TryGetEntity(id, out Transport _);

        public static void Serialize(TransportsManager value, BlobWriter writer) => writer.WriteGeneric(value);

        public static TransportsManager Deserialize(BlobReader reader) => reader.ReadGenericAs<TransportsManager>();
    }
}
