// Stand-in for the game's recipe as the UI shows it (not the game's code).
using Mafi.Collections.ImmutableCollections;

namespace Mafi.Core.Factory.Recipes
{
    public interface IRecipeForUi
    {
        RecipeProto.ID Id { get; }
        Duration Duration { get; }
        ImmutableArray<RecipeInput> AllUserVisibleInputs { get; }
        ImmutableArray<RecipeOutput> AllUserVisibleOutputs { get; }
    }
}
