// Stand-in for the base game's content (not the game's code): the first settlement of the world map,
// a village whose quick trades ask 2 and 5 reputation while the most the player can reach with it is 3.
using Mafi.Collections.ImmutableCollections;
using Mafi.Core;
using Mafi.Core.Economy;
using Mafi.Core.Mods;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;
using Mafi.Core.World.Contracts;
using Mafi.Core.World.Entities;
using Mafi.Core.World.QuickTrade;

namespace Mafi.Base.Content
{
    public class BaseVillagesContent : IModData
    {
        public void RegisterData(ProtoRegistrator registrator)
        {
            ProtosDb db = registrator.PrototypesDb;
            ProductQuantity of(ProductProto.ID id, int quantity) => new ProductQuantity(db.GetOrThrow<ProductProto>(id), new Quantity(quantity));
            QuickTradePairProto trade(ProductProto.ID toBuy, int reputation)
                => db.Add(new QuickTradePairProto(new Proto.ID("QuickTrade_" + toBuy.Value), of(toBuy, 10), of(Ids.Products.Rock, 20), reputation));
            db.Add(new WorldMapVillageProto(Ids.World.Settlement1, Proto.CreateStr(Ids.World.Settlement1, "Settlement"), 1, 0, Upoints.Zero,
                _ => AssetValue.Empty, ImmutableArray.Create(trade(Ids.Products.Coal, 2), trade(Ids.Products.Limestone, 5)),
                ImmutableArray<ContractProto>.Empty, ImmutableArray<WorldMapVillageProto.ProductToLend>.Empty,
                new WorldMapEntityProto.Gfx("", ""), maxReputation: 3));
        }
    }
}
