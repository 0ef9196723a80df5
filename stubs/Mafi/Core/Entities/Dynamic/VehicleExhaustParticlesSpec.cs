// Stand-in for the game's vehicles (not the game's code): the smoke of a vehicle's exhaust.
namespace Mafi.Core.Entities.Dynamic
{
    public class VehicleExhaustParticlesSpec
    {
        public readonly string[] ExhaustSubmodels;

        public VehicleExhaustParticlesSpec(string[] exhaustSubmodels, float burstEmitRateScalar, float burstInitialSpeed, float burstSpeedSpread,
            float ambientMaxInitialHorizontalSpeed, float ambientVerticalSpeed)
        {
            ExhaustSubmodels = exhaustSubmodels;
        }
    }
}
