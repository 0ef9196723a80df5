// Stand-in for the game's food (not the game's code): a product settlements eat; holds what it was given.
using Mafi.Core.Products;
using Mafi.Core.Prototypes;

namespace Mafi.Core.Population
{
    public class FoodProto : Proto
    {
        public readonly ProductProto Product;
        public readonly FoodCategoryProto FoodCategory;
        public readonly Fix32 ConsumedPerHundredPopsPerMonth;
        public readonly Upoints UpointsWhenProvided;

        public FoodProto(ID id, ProductProto product, FoodCategoryProto foodCategory, Fix32 consumedPerHundredPopsPerMonth, Upoints upointsWhenProvided)
            : base(id, product.Strings)
        {
            Product = product;
            FoodCategory = foodCategory;
            ConsumedPerHundredPopsPerMonth = consumedPerHundredPopsPerMonth;
            UpointsWhenProvided = upointsWhenProvided;
        }
    }
}
