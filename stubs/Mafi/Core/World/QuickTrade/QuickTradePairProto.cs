// Stand-in for the game's quick trades (not the game's code): a product offered for another.
using Mafi.Core.Prototypes;

namespace Mafi.Core.World.QuickTrade
{
    public class QuickTradePairProto : Proto
    {
        public readonly ProductQuantity ProductToBuy;
        public readonly ProductQuantity ProductToPayWith;

        public QuickTradePairProto(ID id, ProductQuantity productToBuy, ProductQuantity productToPayWith) : base(id, new Str(id.Value))
        {
            ProductToBuy = productToBuy;
            ProductToPayWith = productToPayWith;
        }
    }
}
