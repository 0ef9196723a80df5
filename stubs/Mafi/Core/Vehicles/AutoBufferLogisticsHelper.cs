// Stand-in for the game's vehicles (not the game's code): registers an entity's buffers with the trucks
// as its logistics modes allow.
using System.Collections.Generic;
using Mafi.Core.Entities;

namespace Mafi.Core.Vehicles
{
    public class AutoBufferLogisticsHelper
    {
        private readonly IEntity m_entity;
        private readonly IVehicleBuffersRegistry m_vehicleBuffersRegistry;
        private readonly IOutputBufferPriorityProvider m_priorityForOutputs;
        private readonly List<IProductBuffer> m_inputBuffers = new List<IProductBuffer>();
        private readonly List<IProductBuffer> m_outputBuffers = new List<IProductBuffer>();

        public EntityLogisticsMode LogisticsInputMode { get; private set; }
        public EntityLogisticsMode LogisticsOutputMode { get; private set; }

        public AutoBufferLogisticsHelper(IEntity entity, IVehicleBuffersRegistry vehicleBuffersRegistry, IOutputBufferPriorityProvider priorityForOutputs = null)
        {
            m_entity = entity;
            m_vehicleBuffersRegistry = vehicleBuffersRegistry;
            m_priorityForOutputs = priorityForOutputs;
        }

        public void SetLogisticsInputMode(EntityLogisticsMode mode) => LogisticsInputMode = mode;
        public void SetLogisticsOutputMode(EntityLogisticsMode mode) => LogisticsOutputMode = mode;

        public bool TryAddInputBuffer(IProductBuffer buffer)
        {
            if (m_inputBuffers.Contains(buffer))
                return false;
            m_inputBuffers.Add(buffer);
            // With the mode Off, the buffer is only listed and true is returned; in this stub,
            // changing a mode later does not register or unregister the buffers already listed, as
            // the game's helper does.
            return LogisticsInputMode == EntityLogisticsMode.Off || m_vehicleBuffersRegistry.TryRegisterInputBuffer(m_entity, buffer);
        }

        public bool TryRemoveInputBuffer(IProductBuffer buffer)
        {
            m_vehicleBuffersRegistry.TryUnregisterInputBuffer(m_entity, buffer);
            return m_inputBuffers.Remove(buffer);
        }

        public bool TryAddOutputBuffer(IProductBuffer buffer)
        {
            if (m_outputBuffers.Contains(buffer))
                return false;
            m_outputBuffers.Add(buffer);
            return LogisticsOutputMode == EntityLogisticsMode.Off || m_vehicleBuffersRegistry.TryRegisterOutputBuffer(m_entity, buffer, m_priorityForOutputs);
        }

        public bool TryRemoveOutputBuffer(IProductBuffer buffer)
        {
            m_vehicleBuffersRegistry.TryUnregisterOutputBuffer(m_entity, buffer);
            return m_outputBuffers.Remove(buffer);
        }

        /// <summary>Products left the buffer through a port (trucks are not needed for them).</summary>
        public void OnProductSentToPort(IProductBuffer buffer) { }

        /// <summary>Products came into the buffer through a port.</summary>
        public void OnProductReceivedFromPort(IProductBuffer buffer) { }
    }
}
