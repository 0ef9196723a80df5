// Stand-in for the game's vehicles (not the game's code): how a vehicle drives.
namespace Mafi.Core.Vehicles
{
    public class DrivingData
    {
        public readonly RelTile1f MaxForwardsSpeed;
        public readonly RelTile1f MaxBackwardsSpeed;

        /// <summary>
        /// Only the two top speeds are kept here; the game keeps the other driving arguments too.
        /// </summary>
        public DrivingData(RelTile1f maxForwardsSpeed, RelTile1f maxBackwardsSpeed, Percent steeringSpeedMult, RelTile1f acceleration,
            RelTile1f braking, AngleDegrees1f maxSteeringAngle, AngleDegrees1f maxSteeringSpeed, Fix32 steeringAngleMult,
            RelTile1f brakingDistance, RelTile1f slowDownDistance, Fix32 extra = default, RelTile1f extraDistance = default)
        {
            MaxForwardsSpeed = maxForwardsSpeed;
            MaxBackwardsSpeed = maxBackwardsSpeed;
        }

        public override string ToString() => $"speed {MaxForwardsSpeed}";
    }
}
