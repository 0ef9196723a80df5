// Stand-in for the game's vehicles (not the game's code): what trucks on their way will bring or take.
using System.Collections.Generic;
using Mafi.Core.Entities;

namespace Mafi.Core.Vehicles
{
    [GlobalDependency(RegistrationMode.AsEverything)]
    public class VehicleBuffersRegistry : IVehicleBuffersRegistry
    {
        /// <summary>The buffers trucks may take from, and those they may bring to.</summary>
        public readonly List<(IEntity Entity, IProductBuffer Buffer)> OutputBuffers = new List<(IEntity, IProductBuffer)>();
        public readonly List<(IEntity Entity, IProductBuffer Buffer)> InputBuffers = new List<(IEntity, IProductBuffer)>();

        public bool TryRegisterOutputBuffer(IEntity entity, IProductBuffer buffer, IOutputBufferPriorityProvider priorityProvider)
            => tryAdd(OutputBuffers, entity, buffer);

        public bool TryUnregisterOutputBuffer(IEntity entity, IProductBuffer buffer) => OutputBuffers.Remove((entity, buffer));

        public bool TryRegisterInputBuffer(IEntity entity, IProductBuffer buffer) => tryAdd(InputBuffers, entity, buffer);

        public bool TryUnregisterInputBuffer(IEntity entity, IProductBuffer buffer) => InputBuffers.Remove((entity, buffer));

        private static bool tryAdd(List<(IEntity, IProductBuffer)> list, IEntity entity, IProductBuffer buffer)
        {
            if (list.Contains((entity, buffer)))
                return false;
            list.Add((entity, buffer));
            return true;
        }
    }
}
