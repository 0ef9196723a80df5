// Stand-in for the game's reactor prototype (not the game's code): what it was given.
using Mafi.Core.Entities.Static;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Products;

namespace Mafi.Core.Factory.NuclearReactors
{
    public class NuclearReactorProto : StaticEntityProto
    {
        public readonly struct EnrichmentStepData
        {
            public readonly int SteamReductionDiv;

            public EnrichmentStepData(int steamReductionDiv) { SteamReductionDiv = steamReductionDiv; }
        }

        public readonly ProductProto WaterIn;
        public readonly ProductProto SteamOut;
        public readonly int HeatPerOutput;
        public readonly bool LeakRadiationOnMeltdown;

        public NuclearReactorProto(ID id, Str strings, EntityLayout layout, Gfx graphics,
            ProductProto waterIn = null, ProductProto steamOut = null, int heatPerOutput = 10, bool leakRadiationOnMeltdown = true)
            : base(id, strings, layout, graphics)
        {
            WaterIn = waterIn;
            SteamOut = steamOut;
            HeatPerOutput = heatPerOutput;
            LeakRadiationOnMeltdown = leakRadiationOnMeltdown;
        }
    }
}
