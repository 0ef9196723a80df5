// Stand-in for the game's prototypes (not the game's code): the yields of trees cut before they are grown.
using Mafi.Core.Prototypes;

namespace Mafi.Core.Terrain.Trees
{
    public class TreePlantingGroupProto : Proto
    {
        public readonly Percent YieldAt80PercentGrowth;
        public readonly Percent YieldAt60PercentGrowth;
        public readonly Percent YieldAt40PercentGrowth;

        public TreePlantingGroupProto(ID id, Str strings, Percent yieldAt80PercentGrowth, Percent yieldAt60PercentGrowth, Percent yieldAt40PercentGrowth)
            : base(id, strings)
        {
            YieldAt80PercentGrowth = yieldAt80PercentGrowth;
            YieldAt60PercentGrowth = yieldAt60PercentGrowth;
            YieldAt40PercentGrowth = yieldAt40PercentGrowth;
        }
    }
}
