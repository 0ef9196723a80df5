// Stand-in for the game's shafts (not the game's code): how slowly a shaft's power changes.
using Mafi.Core.Prototypes;

namespace Mafi.Core.Factory.MechanicalPower
{
    public class ShaftInertiaProtoParam : IProtoParam
    {
        public readonly MechPower Power;
        public readonly Duration Duration;

        public ShaftInertiaProtoParam(MechPower power, Duration duration)
        {
            Power = power;
            Duration = duration;
        }

        public override string ToString() => $"inertia {Power} over {Duration}";
    }
}
