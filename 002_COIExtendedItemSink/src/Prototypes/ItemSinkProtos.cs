/*
 * Adds two building prototypes to the prototype database, a products source and a products sink,
 * each built from a parsed four-row layout, a zipper prefab and the storages toolbar category.
 */
using Mafi.Base;
using Mafi.Base.Prototypes;
using Mafi.Base.Prototypes.Buildings;
using Mafi.Core.Prototypes;

namespace COIExtended.ItemSink.Prototypes
{
    internal class ItemSinkProtos : Mafi.Core.Mods.IModData
    {
        public void RegisterData(Mafi.Core.Mods.ProtoRegistrator registrator)
        {
            var protosDb = registrator.PrototypesDb;

            // This id is the same one the console command class looks up and unlocks, so that
            // unlocking depends on this registration.
            protosDb.Add(new UniversalProductsSourceProto(
                Ids.Buildings.UniversalProductsSource,
                Proto.CreateStr(
                    Ids.Buildings.UniversalProductsSource,
                    "Products source"
                ),
            registrator.LayoutParser.ParseLayoutOrThrow(
                @"   C^@B^@   ",
                @"D'<(2)(2)>~A",
                @"G'<(2)(2)>~H",
                @"   Ev#Fv#   "),
            new Mafi.Core.Entities.Static.Layout.LayoutEntityProto.Gfx("Assets/Base/Zippers/BalancerFlat.prefab",
                categories: registrator.GetCategoriesProtos(Ids.ToolbarCategories.Storages))),
            false);

            // The sink layout keeps the source's port letters and positions but reverses every
            // arrow character, and it uses the molten balancer prefab instead of the flat one.
            protosDb.Add(new UniversalProductsSinkProto(
                Ids.Buildings.UniversalProductsSink,
                Proto.CreateStr(
                    Ids.Buildings.UniversalProductsSink,
                    "Products sink"
                ),
            registrator.LayoutParser.ParseLayoutOrThrow(
                @"   Cv@Bv@   ",
                @"D'>(2)(2)<~A",
                @"G'>(2)(2)<~H",
                @"   E^#F^#   "),
            new Mafi.Core.Entities.Static.Layout.LayoutEntityProto.Gfx("Assets/Base/Zippers/BalancerMolten.prefab",
                categories: registrator.GetCategoriesProtos(Ids.ToolbarCategories.Storages))),
            false);
        }
    }
}
