// Stand-in for the game's contract prototype (not the game's code): what it was given.
using Mafi.Core.Products;
using Mafi.Core.Prototypes;

namespace Mafi.Core.World.Contracts
{
    public class ContractProto : Proto
    {
        public readonly ProductProto ProductToBuy;
        public readonly Quantity QuantityToBuy;
        public readonly ProductProto ProductToPayWith;
        public readonly Quantity QuantityToPayWith;
        public readonly Upoints UpointsPerMonth;
        public readonly Upoints UpointsPer100ProductsBought;
        public readonly int MinReputationRequired;

        public ContractProto(ID id, ProductQuantity productToBuy, ProductQuantity productToPayWith, Upoints perMonth,
            Upoints per100Quantity, int minReputation)
            : base(id, new Str(id.Value))
        {
            ProductToBuy = productToBuy.Product;
            QuantityToBuy = productToBuy.Quantity;
            ProductToPayWith = productToPayWith.Product;
            QuantityToPayWith = productToPayWith.Quantity;
            UpointsPerMonth = perMonth;
            UpointsPer100ProductsBought = per100Quantity;
            MinReputationRequired = minReputation;
        }
    }
}
