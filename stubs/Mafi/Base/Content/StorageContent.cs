// Stand-in for the base game's content (not the game's code): two base storages, with the products they
// store, and the custom routes technology.
using Mafi.Core;
using Mafi.Core.Buildings.Storages;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Mods;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;
using Mafi.Core.Research;

namespace Mafi.Base.Content
{
    public class StorageContent : IModData
    {
        public void RegisterData(ProtoRegistrator registrator)
        {
            ProtosDb db = registrator.PrototypesDb;
            ProductProto[] loose = { db.GetOrThrow<ProductProto>(Ids.Products.Coal), db.GetOrThrow<ProductProto>(Ids.Products.IronOre), db.GetOrThrow<ProductProto>(Ids.Products.Sand) };
            ProductProto[] units = { db.GetOrThrow<ProductProto>(Ids.Products.Iron) };
            EntityLayout layout = registrator.LayoutParser.ParseLayoutOrThrow("[3][3][3]", "[3][3][3]");
            db.Add(new StorageProto(Ids.Buildings.StorageLoose, Proto.CreateStr(Ids.Buildings.StorageLoose, "Loose storage"), layout,
                new LayoutEntityProto.Gfx("Assets/Base/Buildings/Storages/Loose.prefab"), 1000.Quantity(), 20.Quantity(), 10.Ticks(), loose));
            db.Add(new StorageProto(Ids.Buildings.StorageUnit, Proto.CreateStr(Ids.Buildings.StorageUnit, "Unit storage"), layout,
                new LayoutEntityProto.Gfx("Assets/Base/Buildings/Storages/Unit.prefab"), 500.Quantity(), 10.Quantity(), 10.Ticks(), units));
            db.Add(new TechnologyProto(IdsCore.Technology.CustomRoutes, Proto.CreateStr(IdsCore.Technology.CustomRoutes, "Custom routes")));
        }
    }
}
