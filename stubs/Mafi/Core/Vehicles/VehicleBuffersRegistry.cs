// Stand-in for the game's vehicles (not the game's code): what trucks on their way will bring or take.
namespace Mafi.Core.Vehicles
{
    [GlobalDependency(RegistrationMode.AsEverything)]
    public class VehicleBuffersRegistry : IVehicleBuffersRegistry
    {
    }
}
