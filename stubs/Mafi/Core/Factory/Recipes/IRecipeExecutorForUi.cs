// Stand-in for the game's recipe runner as the UI shows it (not the game's code).
using Mafi.Core.Products;

namespace Mafi.Core.Factory.Recipes
{
    public interface IRecipeExecutorForUi
    {
        Percent ProgressOnRecipe(IRecipeForUi recipe);
        Duration GetTargetDurationFor(IRecipeForUi recipe);
        ExecutorDurationInfoUi GetDurationInfo();
        Quantity GetInputQuantityFor(ProductProto product);
        Quantity GetInputCapacityFor(ProductProto product);
        Quantity GetOutputQuantityFor(ProductProto product);
        Quantity GetOutputCapacityFor(ProductProto product);
    }
}
