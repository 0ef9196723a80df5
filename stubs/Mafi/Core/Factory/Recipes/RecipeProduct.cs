// Stand-in for the game's recipes (not the game's code): a product of a recipe, with the machine
// ports it goes through.
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Ports.Io;
using Mafi.Core.Products;

namespace Mafi.Core.Factory.Recipes
{
    public abstract class RecipeProduct
    {
        public readonly ImmutableArray<IoPortTemplate> Ports;
        public readonly ProductProto Product;
        public readonly Quantity Quantity;
        public readonly bool HideInUi;

        protected RecipeProduct(ImmutableArray<IoPortTemplate> ports, ProductProto product, Quantity quantity, bool hideInUi)
        {
            Ports = ports;
            Product = product;
            Quantity = quantity;
            HideInUi = hideInUi;
        }

        public override string ToString()
            => $"{Quantity.Value} {Product.Id}" + (Ports.IsEmpty ? "" : " (" + string.Join("", System.Linq.Enumerable.Select(Ports, p => p.Name)) + ")");
    }

    public class RecipeInput : RecipeProduct
    {
        public RecipeInput(ImmutableArray<IoPortTemplate> ports, ProductProto product, Quantity quantity, bool hideInUi)
            : base(ports, product, quantity, hideInUi) { }
    }

    public class RecipeOutput : RecipeProduct
    {
        public readonly bool TriggerAtStart;

        /// <summary>Whether it is polluted air or water, shown apart from the products.</summary>
        public bool IsPollution => Product.Id == Mafi.Base.Ids.Products.PollutedAir || Product.Id == Mafi.Base.Ids.Products.PollutedWater;

        public RecipeOutput(ImmutableArray<IoPortTemplate> ports, ProductProto product, Quantity quantity, bool triggerAtStart, bool hideInUi)
            : base(ports, product, quantity, hideInUi)
        {
            TriggerAtStart = triggerAtStart;
        }
    }
}
