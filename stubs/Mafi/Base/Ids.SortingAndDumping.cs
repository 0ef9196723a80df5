// Stand-in for the base game's ids (not the game's code): the ore sorting plant and the waste dump's
// recipe that Core's settings change.
using Mafi.Core.Entities.Static;
using Mafi.Core.Factory.Recipes;

namespace Mafi.Base
{
    public static partial class Ids
    {
        public static partial class Buildings
        {
            public static readonly StaticEntityProto.ID OreSortingPlant = new StaticEntityProto.ID("OreSortingPlant");
        }

        public static partial class Recipes
        {
            public static readonly RecipeProto.ID WasteWaterDumping = new RecipeProto.ID("WasteWaterDumping");
        }
    }
}
