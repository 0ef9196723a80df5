/*
 * Registers two cargo depots and three depot modules, all built by two shared helpers. Each helper
 * builds the prototype's name text, layout, costs and toolbar entry, and takes its prefab and icon
 * paths from the id's Value. The depots differ only in id, cost template, module count and ship
 * capacity. The modules differ only in product type and the port shape character.
 */
using Mafi;
using Mafi.Core.Buildings.Cargo;
using Mafi.Core.Entities.Static;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Mods;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;

namespace COIExtended.Core.Prototypes.Cargo
{
    /// <summary>
    /// Registers cargo depots V and VI, which take more modules and larger ships, and the fourth
    /// tier of depot modules for fluid, loose and unit products.
    /// </summary>
    internal class ExtraCargoDepotsData : IModData
    {
        public void RegisterData(ProtoRegistrator registrator)
        {
            // Ten modules and ships of up to 2400; depot VI below raises these to 12 and 3600.
            addDepot(registrator, Ids.Buildings.CargoDepotT5, "Cargo depot V", Costs.Buildings.CargoDepotT5, 10, 2400);
            addDepot(registrator, Ids.Buildings.CargoDepotT6, "Cargo depot VI", Costs.Buildings.CargoDepotT6, 12, 3600);
            // The character passed in fills the port spec "A{shape}>", the same place where
            // addCounter in the transport data puts a shape's LayoutChar.
            addModule(registrator, Ids.Buildings.CargoDepotModuleFluidT4, "Cargo depot module IV (fluid)", FluidProductProto.ProductType, '@');
            addModule(registrator, Ids.Buildings.CargoDepotModuleLooseT4, "Cargo depot module IV (loose)", LooseProductProto.ProductType, '~');
            addModule(registrator, Ids.Buildings.CargoDepotModuleUnitT4, "Cargo depot module IV (unit)", CountableProductProto.ProductType, '#');
        }

        private static void addDepot(ProtoRegistrator registrator, StaticEntityProto.ID id, string name, EntityCostsTpl costs, int modules, int shipCapacity)
        {
            // The description quotes the arguments, so depot V reads "Docks cargo ships carrying
            // up to 2400 products, with 10 modules.".
            registrator.PrototypesDb.Add(new CargoDepotProto(id, Proto.CreateStr(id, name, $"Docks cargo ships carrying up to {shipCapacity} products, with {modules} modules."),
                registrator.LayoutParser.ParseLayoutOrThrow("[2][2][2][2][2][2]", "[2][3][3][3][3][2]", "[2][3][3][3][3][2]", "[2][2][2][2][2][2]"),
                costs.MapToEntityCosts(registrator), modules, new Quantity(shipCapacity),
                new LayoutEntityProto.Gfx("Assets/Core/Buildings/" + id.Value + ".prefab", "Assets/Core/Icons/" + id.Value + ".png",
                    registrator.GetCategoriesProtos(Mafi.Base.Ids.ToolbarCategories.Docks))));
        }

        /// <summary>
        /// All three modules share the CargoDepotModuleT4 cost template, a 1200 quantity and the
        /// same two-row layout. Only the id, name, product type and port character vary.
        /// </summary>
        private static void addModule(ProtoRegistrator registrator, StaticEntityProto.ID id, string name, ProductType productType, char shape)
        {
            // The second layout row starts with three spaces so that its tiles line up under the
            // tiles of the first row, which come after the three-character port spec.
            registrator.PrototypesDb.Add(new CargoDepotModuleProto(id, Proto.CreateStr(id, name, "Stores the products a cargo depot loads and unloads."),
                registrator.LayoutParser.ParseLayoutOrThrow($"A{shape}>[2][2][2]", "   [2][2][2]"),
                Costs.Buildings.CargoDepotModuleT4.MapToEntityCosts(registrator), productType, new Quantity(1200), new PartialQuantity(Fix32.FromInt(2)),
                new LayoutEntityProto.Gfx("Assets/Core/Buildings/" + id.Value + ".prefab", "Assets/Core/Icons/" + id.Value + ".png",
                    registrator.GetCategoriesProtos(Mafi.Base.Ids.ToolbarCategories.Docks))));
        }
    }
}
