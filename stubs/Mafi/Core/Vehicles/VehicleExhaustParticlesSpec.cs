// Stand-in for the game's vehicles (not the game's code): the smoke of a vehicle's exhaust.
namespace Mafi.Core.Vehicles
{
    public class VehicleExhaustParticlesSpec
    {
        public readonly string[] ExhaustSubmodels;

        public VehicleExhaustParticlesSpec(string[] exhaustSubmodels, float a, float b, float c, float d, float e)
        {
            ExhaustSubmodels = exhaustSubmodels;
        }
    }
}
