// Stand-in for the base game's content (not the game's code), run after the products: a plain
// reactor of the base game that turns water into high-pressure steam, beside Core's fusion reactor.
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Factory.NuclearReactors;
using Mafi.Core.Mods;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;

namespace Mafi.Base.Content
{
    public class BaseReactorsContent : IModData
    {
        public void RegisterData(ProtoRegistrator registrator)
        {
            ProtosDb db = registrator.PrototypesDb;
            db.Add(new NuclearReactorProto(Ids.Buildings.NuclearReactor, Proto.CreateStr(Ids.Buildings.NuclearReactor, "Nuclear reactor"),
                registrator.LayoutParser.ParseLayoutOrThrow("A@>[6][6][6][6]>@X"), new LayoutEntityProto.Gfx("Assets/Base/Buildings/NuclearReactor.prefab"),
                waterIn: db.GetOrThrow<ProductProto>(Ids.Products.Water), steamOut: db.GetOrThrow<ProductProto>(Ids.Products.SteamHi)));
        }
    }
}
