// Stand-in for the game's settlement (not the game's code): the foods its people eat, by category.
using System.Linq;
using Mafi.Collections;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Population;
using Mafi.Core.Products;

namespace Mafi.Core.Buildings.Settlements
{
    public class Settlement
    {
        private readonly Dict<ProductProto, FoodData> m_foodTypesMap = new Dict<ProductProto, FoodData>();
        private ImmutableArray<FoodCategoryData> m_foodCategories = ImmutableArray<FoodCategoryData>.Empty;

        public class FoodCategoryData
        {
            public readonly FoodCategoryProto Prototype;
            public readonly ImmutableArray<FoodData> FoodTypes;

            public FoodCategoryData(FoodCategoryProto prototype, Lyst<FoodProto> foods)
            {
                Prototype = prototype;
                FoodTypes = foods.Select(f => new FoodData(f, this)).ToImmutableArray();
            }
        }

        public class FoodData
        {
            public readonly FoodProto Prototype;
            public readonly FoodCategoryData Category;

            public FoodData(FoodProto prototype, FoodCategoryData category)
            {
                Prototype = prototype;
                Category = category;
            }
        }
    }
}
