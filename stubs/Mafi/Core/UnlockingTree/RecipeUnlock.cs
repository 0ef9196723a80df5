// Stand-in for the game's unlocking tree (not the game's code): a recipe that a research node
// unlocks, with the machine that runs it.
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Factory.Machines;
using Mafi.Core.Factory.Recipes;
using Mafi.Core.Prototypes;

namespace Mafi.Core.UnlockingTree
{
    public class RecipeUnlock : ProtoUnlock
    {
        public readonly RecipeProto Recipe;
        public readonly MachineProto MachineProto;
        /// <summary>Whether unlocking the recipe also unlocks its machine.</summary>
        public readonly bool EnsureMachineIsUnlocked;

        public RecipeUnlock(RecipeProto recipe, MachineProto machineProto, bool ensureMachineIsUnlocked)
            : base(ImmutableArray.Create<IProto>(recipe))
        {
            Recipe = recipe;
            MachineProto = machineProto;
            EnsureMachineIsUnlocked = ensureMachineIsUnlocked;
        }
    }
}
