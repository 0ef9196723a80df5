// Stand-in for the base game's recipe helpers (not the game's code): products by id, as the
// builder state's own AddInput and AddOutput.
using Mafi.Core.Factory.Recipes;
using Mafi.Core.Products;

namespace Mafi.Base
{
    public static class RecipeProtoBuilderExtensions
    {
        public static RecipeProtoBuilder.State AddInput(this RecipeProtoBuilder.State state, int quantity, ProductProto.ID productId, string ports = "*")
            => state.AddInput(quantity, productId, ports);

        public static RecipeProtoBuilder.State AddOutput(this RecipeProtoBuilder.State state, int quantity, ProductProto.ID productId, string ports = "*")
            => state.AddOutput(quantity, productId, ports);
    }
}
