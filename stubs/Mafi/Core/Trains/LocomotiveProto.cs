// Stand-in for the game's trains (not the game's code): a locomotive proto holds what it was given.
using Mafi.Core.Entities.Dynamic;
using Mafi.Core.Prototypes;
using Mafi.Core.Vehicles;

namespace Mafi.Core.Trains
{
    public class LocomotiveProto : TrainCarBaseProto
    {
        public readonly Option<LocomotiveFuelTankProto> FuelTank;
        public readonly RelTile1f MaxSpeed;
        public readonly MechPower Power;
        public readonly int TractiveEffort;
        public Gfx Graphics { get; }

        /// <summary>
        /// Only the fuel tank, top speed, power, tractive effort and graphics are kept here; the
        /// size, mass, resistance, braking, build duration and throttle arguments are dropped,
        /// which the game's locomotive keeps.
        /// </summary>
        public LocomotiveProto(ID id, Str strings, EntityCosts costs, Option<LocomotiveFuelTankProto> fuelTankOption, RelTile1f length,
            RelTile1f width, RelTile1f height, RelTile1f maxSpeed, int emptyMass, int fullMass, int loadedMass, Fix32 C, Fix32 angResistance,
            Fix32 mu, Fix32 throttledResistance, int brakingForce, MechPower power, int tractiveEffort, Duration buildDuration,
            Percent defaultThrottle, Gfx gfx)
            : base(id, strings, costs, buildDuration)
        {
            FuelTank = fuelTankOption;
            MaxSpeed = maxSpeed;
            Power = power;
            TractiveEffort = tractiveEffort;
            Graphics = gfx;
        }

        public class Gfx
        {
            public readonly string LocoPrefab;
            public readonly TrainColor Color;
            public string IconPath { get; private set; }
            public bool IconIsCustom { get; private set; }

            /// <summary>
            /// Only the prefab, colour and icon path are kept here; the other drawing and sound
            /// arguments are dropped, which the game keeps.
            /// </summary>
            public Gfx(string locoPrefab, float width, float height, float smokeHeight, TrainColor color, float bogieWheelDiameter,
                string iconPath, string bogieFront, string bogieRear, string couplerFront, string couplerRear, string brakePad,
                string bogieAnchorRods, float bogieAnchorRodsDownAngle, float bogieAnchorRodsUpAngle, string wheel,
                VehicleExhaustParticlesSpec exhaustParticles, bool showTiltingOnTheSpot, bool hasBogieWheels,
                float lerpBogiesWheelsApartZOffsetForced, float lerpBogiesWheelsApartZOffsetScalar, Percent actualWheelDiameterDecimal,
                string gfxSuffix, LocoSoundSpecs sounds)
            {
                LocoPrefab = locoPrefab;
                Color = color;
                IconPath = iconPath;
            }

            public override string ToString() => $"{LocoPrefab}, {Color}, icon {IconPath}";
        }
    }
}
