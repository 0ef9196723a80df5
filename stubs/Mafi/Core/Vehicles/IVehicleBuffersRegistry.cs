// Stand-in for the game's vehicles (not the game's code): what trucks on their way will bring or take.
using Mafi.Core.Entities;

namespace Mafi.Core.Vehicles
{
    public interface IVehicleBuffersRegistry
    {
        /// <summary>Trucks may take from the buffer, at the given priority.</summary>
        bool TryRegisterOutputBuffer(IEntity entity, IProductBuffer buffer, IOutputBufferPriorityProvider priorityProvider);
        bool TryUnregisterOutputBuffer(IEntity entity, IProductBuffer buffer);
        /// <summary>Trucks may bring products to the buffer.</summary>
        bool TryRegisterInputBuffer(IEntity entity, IProductBuffer buffer);
        bool TryUnregisterInputBuffer(IEntity entity, IProductBuffer buffer);
    }
}
