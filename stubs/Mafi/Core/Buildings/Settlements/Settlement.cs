// Stand-in for the game's settlement (not the game's code): the foods its people eat, by category;
// a settlement founded eats every food of the game.
using System.Collections.Generic;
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

        public Settlement(IEnumerable<FoodProto> foods)
        {
            m_foodCategories = foods.GroupBy(f => f.FoodCategory).Select(g => new FoodCategoryData(g.Key, g.ToLyst())).ToImmutableArray();
            foreach (FoodData food in m_foodCategories.SelectMany(c => c.FoodTypes))
                m_foodTypesMap.Add(food.Prototype.Product, food);
        }

        /// <summary>Its foods by category, and how many foods it knows by product.</summary>
        public override string ToString()
            => $"{m_foodTypesMap.Count} foods: " + string.Join("; ", m_foodCategories.Select(c => $"{c.Prototype.Id}: {string.Join(", ", c.FoodTypes.Select(f => f.Prototype.Id))}"));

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
