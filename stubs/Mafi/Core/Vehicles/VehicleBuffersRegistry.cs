// Stand-in for the game's vehicles (not the game's code): what trucks on their way will bring or take.
namespace Mafi.Core.Vehicles
{
    public class VehicleBuffersRegistry : IVehicleBuffersRegistry
    {
    }
}
