// Stand-in for the base game's content (not the game's code): one plain proto for each base
// product, technology, world map entity, island picture and ship part id that the mods look up.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Mafi.Core;
using Mafi.Core.Entities;
using Mafi.Core.Fleet;
using Mafi.Core.Mods;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;
using Mafi.Core.Research;
using Mafi.Core.World.Entities;

namespace Mafi.Base.Content
{
    public class WorldContent : IModData
    {
        /// <summary>What each mine yields, by mine id.</summary>
        private static readonly Dictionary<string, ProductProto.ID> s_mineProducts = new Dictionary<string, ProductProto.ID>
        {
            ["BauxiteMine"] = Ids.Products.Bauxite, ["CoalMine"] = Ids.Products.Coal, ["LimestoneMine"] = Ids.Products.Limestone,
            ["QuartzMine"] = Ids.Products.Quartz, ["RockMine"] = Ids.Products.Rock, ["SulfurMine"] = Ids.Products.Sulfur,
            ["UraniumMine"] = Ids.Products.UraniumOre,
        };

        /// <summary>What each hull and part adds to a ship's battle score.</summary>
        private static readonly Dictionary<string, int> s_battleScores = new Dictionary<string, int>
        {
            ["Scout"] = 40, ["Cruiser"] = 100, ["Battleship"] = 200, ["Gun0"] = 30,
        };

        public void RegisterData(ProtoRegistrator registrator)
        {
            ProtosDb db = registrator.PrototypesDb;
            foreach (ProductProto.ID id in idsOf<ProductProto.ID>(typeof(Ids.Products)))
                add(db, new ProductProto(id, Proto.CreateStr(id, id.Value)));
            foreach (TechnologyProto.ID id in idsOf<TechnologyProto.ID>(typeof(Ids.Technology)))
                add(db, new TechnologyProto(id, Proto.CreateStr(id, id.Value)));
            foreach (EntityProto.ID id in idsOf<EntityProto.ID>(typeof(Ids.World)))
                add(db, s_mineProducts.TryGetValue(id.Value, out ProductProto.ID product)
                    ? new WorldMapMineProto(id, Proto.CreateStr(id, id.Value), new ProductQuantity(db.GetOrThrow<ProductProto>(product), Quantity.One))
                    : new WorldMapEntityProto(id, Proto.CreateStr(id, id.Value)));
            add(db, new WorldMapLocationGfxProto(Ids.Islands.HomeIsland, "Assets/World/Islands/Home.png", new Vector2i(128, 128)));
            foreach (FleetEntityHullProto.ID id in idsOf<FleetEntityHullProto.ID>(typeof(Ids.Fleet.Hulls)))
                add(db, new FleetEntityHullProto(id, Proto.CreateStr(id, id.Value), score(id.Value)));
            foreach (FleetEntityPartProto.ID id in idsOf<FleetEntityPartProto.ID>(typeof(Ids.Fleet.Weapons)))
                add(db, new FleetWeaponProto(id, Proto.CreateStr(id, id.Value), score(id.Value)));
            foreach (FleetEntityPartProto.ID id in typeof(Ids.Fleet).GetNestedTypes().Where(t => t != typeof(Ids.Fleet.Weapons)).SelectMany(idsOf<FleetEntityPartProto.ID>))
                add(db, new FleetEntityPartProto(id, Proto.CreateStr(id, id.Value), score(id.Value)));
        }

        private static int score(string id) => s_battleScores.TryGetValue(id, out int score) ? score : 0;

        private static IEnumerable<T> idsOf<T>(Type holder)
            => holder.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(T)).Select(f => (T)f.GetValue(null));

        /// <summary>Adds the proto unless another content class already registered its id.</summary>
        private static void add(ProtosDb db, Proto proto)
        {
            if (db.Get(proto.Id).IsNone)
                db.Add(proto);
        }
    }
}
