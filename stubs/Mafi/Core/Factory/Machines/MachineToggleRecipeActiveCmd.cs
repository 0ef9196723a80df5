// Stand-in for the game's command that assigns or removes a recipe of a machine (not the game's code).
using Mafi.Core.Entities;
using Mafi.Core.Factory.Recipes;
using Mafi.Core.Input;

namespace Mafi.Core.Factory.Machines
{
    public sealed class MachineToggleRecipeActiveCmd : InputCommand
    {
        public readonly EntityId MachineId;
        public readonly RecipeProto.ID RecipeId;

        public MachineToggleRecipeActiveCmd(EntityId machineId, RecipeProto.ID recipeId)
        {
            MachineId = machineId;
            RecipeId = recipeId;
        }
    }
}
