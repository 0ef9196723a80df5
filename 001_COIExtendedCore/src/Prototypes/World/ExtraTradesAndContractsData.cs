/*
 * Adds two world contracts through one helper that looks up both products, attaches their
 * quantities and builds a proto id from the pair.
 */
using Mafi;
using Mafi.Core;
using Mafi.Core.Mods;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;
using Mafi.Core.World.Contracts;

namespace COIExtended.Core.Prototypes.World;

/// <summary>
/// Registers contracts that trade Core's new goods with the world's settlements: food can packs for
/// electronics, and lithium carbonate for aluminum.
/// </summary>
internal class ExtraTradesAndContractsData : IModData
{
    public void RegisterData(ProtoRegistrator registrator)
    {
        // Arguments run: product paid with and its amount, product bought and its amount, per-100
        // and per-month values, minimum reputation; here 20 food can packs pay for 10 electronics
        // from reputation 2.
        addContract(registrator, Ids.Products.FoodCanPack, 20, Mafi.Base.Ids.Products.Electronics, 10, 0.2, 0.5, 2);
        addContract(registrator, Ids.Products.LithiumCarbonate, 30, Mafi.Base.Ids.Products.Aluminum, 40, 0.2, 0.6, 3);
    }

    private static void addContract(ProtoRegistrator registrator, ProductProto.ID productToPayWith, int quantityToPayWith,
        ProductProto.ID productToBuy, int quantityToBuy, double per100Quantity, double perMonth, int minReputation)
    {
        ProtosDb db = registrator.PrototypesDb;
        // The id joins the bought and paid product ids, so the same pair registered twice would
        // collide; both products must already exist for GetOrThrow.
        db.Add(new ContractProto(
            new Proto.ID("Contract_" + productToBuy.Value + "_For_" + productToPayWith.Value),
            productToBuy: db.GetOrThrow<ProductProto>(productToBuy).WithQuantity(quantityToBuy),
            productToPayWith: db.GetOrThrow<ProductProto>(productToPayWith).WithQuantity(quantityToPayWith),
            perMonth: perMonth.Upoints(),
            per100Quantity: per100Quantity.Upoints(),
            minReputation: minReputation));
    }
}
