// Stand-in for the game's vehicles (not the game's code): how a vehicle's cabin turns.
namespace Mafi.Core.Vehicles
{
    public class RotatingCabinDriverProto
    {
        public RotatingCabinDriverProto(AngleDegrees1f maxSpeed, AngleDegrees1f acceleration, AngleDegrees1f brakingAngle, Fix32 brakingMult) { }
    }
}
