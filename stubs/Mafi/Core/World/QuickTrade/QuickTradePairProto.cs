// Stand-in for the game's quick trades (not the game's code): a product offered for another.
using Mafi.Core.Prototypes;

namespace Mafi.Core.World.QuickTrade
{
    public class QuickTradePairProto : Proto
    {
        public readonly ProductQuantity ProductToBuy;
        public readonly ProductQuantity ProductToPayWith;

        /// <summary>The reputation with the village that the trade needs.</summary>
        public int MinReputationRequired;

        public QuickTradePairProto(ID id, ProductQuantity productToBuy, ProductQuantity productToPayWith, int minReputationRequired = 0) : base(id, new Str(id.Value))
        {
            ProductToBuy = productToBuy;
            ProductToPayWith = productToPayWith;
            MinReputationRequired = minReputationRequired;
        }
    }
}
