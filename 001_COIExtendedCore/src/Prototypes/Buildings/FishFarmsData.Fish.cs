using COIExtended.Core.Prototypes.Buildings.FishFarm;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;

namespace COIExtended.Core.Prototypes.Buildings
{
    public partial class FishFarmsData
    {
        /// <summary>
        /// Marks every fish of AllFishTypes with its FishingProductParam, which the docks read to
        /// know what they may catch. The fish products must already be registered.
        /// </summary>
        private static void addParamsToFishProducts(ProtosDb prototypesDb)
        {
            foreach (FishData fish in AllFishTypes)
                prototypesDb.GetOrThrow<ProductProto>(fish.ProductId)
                    .AddOrReplaceParam(new FishingProductParam(fish.MinimumTier, fish.BaseCatchPerMonth, fish.RawMeatValue));
        }

        /// <summary>The fish data of a product, or null when it is not a fish.</summary>
        public static FishData? GetFishData(ProductProto.ID productId)
        {
            foreach (FishData fish in AllFishTypes)
            {
                if (fish.ProductId == productId)
                    return fish;
            }
            return null;
        }
    }
}
