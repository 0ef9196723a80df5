/*
 * Registers one extra food prototype, canned fish, tied to its product and placed in the protein
 * food category. A shared helper builds and adds each FoodProto. All four base food categories are
 * looked up first, so a missing category throws before anything is added.
 */
using Mafi;
using Mafi.Base;
using Mafi.Core;
using Mafi.Core.Mods;
using Mafi.Core.Population;
using Mafi.Core.Prototypes;
using Mafi.Core.Products;
using BaseIds = Mafi.Base.Ids;

namespace COIExtended.Core.Prototypes.Settlement;

internal class ExtraFoodData : IModData
{
    public void RegisterData(ProtoRegistrator registrator)
    {
        ProtosDb db = registrator.PrototypesDb;

        FoodCategoryProto carbsFoodCategory = db.GetOrThrow<FoodCategoryProto>(BaseIds.FoodCategories.Carbs);
        FoodCategoryProto proteinFoodCategory = db.GetOrThrow<FoodCategoryProto>(BaseIds.FoodCategories.Protein);
        FoodCategoryProto vitaminsFoodCategory = db.GetOrThrow<FoodCategoryProto>(BaseIds.FoodCategories.Vitamins);
        FoodCategoryProto treatsFoodCategory = db.GetOrThrow<FoodCategoryProto>(BaseIds.FoodCategories.Treats);

        MakeNewFood(db, Ids.FoodTypes.CannedFish, Ids.Products.FoodCanFish, 3.55f, proteinFoodCategory, 0.25f);
    }

    /// <summary>
    /// Converts the float consumption rate to Fix32 and the unity bonus to Upoints. The product
    /// lookup throws if the product id is not registered.
    /// </summary>
    private static void MakeNewFood(ProtosDb db, Proto.ID foodId, ProductProto.ID foodProductId, float consumptionRate, FoodCategoryProto foodCategory, float unityBonus)
    {
        db.Add(new FoodProto(
            foodId, 
            db.GetOrThrow<ProductProto>(foodProductId), 
            foodCategory, 
            Fix32.FromFloat(consumptionRate), 
            unityBonus.Upoints()));
    }
}
