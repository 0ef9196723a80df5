// Stand-in for the base game's content (not the game's code), run after the port shapes and products: the base buildings, transports,
// vehicles, recipes and settlement protos that Core looks up, one plain proto of the right type for
// each id (an id another content class registers already is left to it).
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Buildings.Settlements;
using Mafi.Core.Buildings.VehicleDepots;
using Mafi.Core.Entities.Dynamic;
using Mafi.Core.Entities.Static;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Factory.Recipes;
using Mafi.Core;
using Mafi.Core.Factory.Transports;
using Mafi.Core.Factory.Zippers;
using Mafi.Core.Mods;
using Mafi.Core.Population;
using Mafi.Core.Ports.Io;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;
using Mafi.Core.Vehicles;
using Mafi.Core.Vehicles.Excavators;
using Mafi.Core.Vehicles.Trucks;
using Mafi.Localization;

namespace Mafi.Base.Content
{
    public class BaseStructuresContent : IModData
    {
        public void RegisterData(ProtoRegistrator registrator)
        {
            ProtosDb db = registrator.PrototypesDb;
            // Every building here takes this one-tile layout, while the game's buildings span many
            // tiles.
            EntityLayout tile = registrator.LayoutParser.ParseLayoutOrThrow("[1]");
            void add(Proto proto)
            {
                if (db.Get(proto.Id).IsNone)
                    db.Add(proto);
            }
            LayoutEntityProto.Gfx gfx(string name) => new LayoutEntityProto.Gfx($"Assets/Base/Buildings/{name}.prefab");

            foreach (StaticEntityProto.ID id in new[] { Ids.Buildings.BarrierStraight1, Ids.Buildings.BarrierCorner, Ids.Buildings.BarrierCross,
                         Ids.Buildings.BarrierEnding, Ids.Buildings.BarrierTee, Ids.Buildings.RetainingWallStraight1, Ids.Buildings.RetainingWallStraight4,
                         Ids.Buildings.RetainingWallCorner, Ids.Buildings.RetainingWallTee, Ids.Buildings.RetainingWallCross, Ids.Buildings.FuelStationT3,
                         Ids.Buildings.MaintenanceDepotT1, Ids.Transports.Stacker })
                add(new StaticEntityProto(id, Proto.CreateStr(id, id.Value, $"{id.Value} of the base game."), tile, gfx(id.Value)));
            foreach (StaticEntityProto.ID id in new[] { Ids.Buildings.VehiclesDepot, Ids.Buildings.VehiclesDepotT2, Ids.Buildings.VehiclesDepotT3 })
                add(new VehicleDepotProto(id, Proto.CreateStr(id, id.Value), tile, gfx(id.Value)));
            add(new SettlementFoodModuleProto(Ids.Buildings.SettlementFoodModule, Proto.CreateStr(Ids.Buildings.SettlementFoodModule, "Food market"),
                tile, gfx("FoodMarket"), 1, new Quantity(200)));
            add(new SettlementFoodModuleProto(Ids.Buildings.SettlementFoodModuleT2, Proto.CreateStr(Ids.Buildings.SettlementFoodModuleT2, "Food market II"),
                tile, gfx("FoodMarketT2"), 2, new Quantity(300)));

            (StaticEntityProto.ID Id, Proto.ID Shape, int PerMinute)[] transports =
            {
                (Ids.Transports.FlatConveyor, Ids.IoPortShapes.FlatConveyor, 60), (Ids.Transports.FlatConveyorT2, Ids.IoPortShapes.FlatConveyor, 200),
                (Ids.Transports.FlatConveyorT3, Ids.IoPortShapes.FlatConveyor, 400), (Ids.Transports.LooseMaterialConveyor, Ids.IoPortShapes.LooseMaterialConveyor, 60),
                (Ids.Transports.LooseMaterialConveyorT2, Ids.IoPortShapes.LooseMaterialConveyor, 200), (Ids.Transports.LooseMaterialConveyorT3, Ids.IoPortShapes.LooseMaterialConveyor, 400),
                (Ids.Transports.PipeT1, Ids.IoPortShapes.Pipe, 60), (Ids.Transports.PipeT2, Ids.IoPortShapes.Pipe, 200),
                (Ids.Transports.PipeT3, Ids.IoPortShapes.Pipe, 400), (Ids.Transports.PipeT4, Ids.IoPortShapes.Pipe, 800),
                (Ids.Transports.MoltenMetalChannel, Ids.IoPortShapes.MoltenMetalChannel, 300),
            };
            // Transports here cost nothing to build (EntityCosts.None), unlike the game's, which
            // take construction materials.
            foreach (var (id, shape, perMinute) in transports)
                add(new TransportProto(id, Proto.CreateStr(id, id.Value), db.GetOrThrow<IoPortShapeProto>(shape), EntityCosts.None,
                    20.Kw(), new PartialQuantity(Fix32.FromFraction(perMinute, 600))));

            foreach (Proto.ID shape in new[] { Ids.IoPortShapes.FlatConveyor, Ids.IoPortShapes.LooseMaterialConveyor, Ids.IoPortShapes.Pipe,
                         Ids.IoPortShapes.MoltenMetalChannel })
            {
                foreach (string size in new[] { "", "_small", "_large", "_long" })
                {
                    StaticEntityProto.ID zipper = IdsCore.Transports.GetZipperIdFor(new Proto.ID(shape.Value + size));
                    add(new ZipperProto(zipper, Proto.CreateStr(zipper, "Balancer"), tile, gfx(zipper.Value)));
                }
                StaticEntityProto.ID miniZipper = IdsCore.Transports.GetMiniZipperIdFor(shape);
                add(new MiniZipperProto(miniZipper, Proto.CreateStr(miniZipper, "Connector"), tile, gfx(miniZipper.Value)));
            }

            add(new VehicleGroupProto(Ids.VehicleGroups.TrucksT3, Proto.CreateStr(Ids.VehicleGroups.TrucksT3, "Haul trucks"), new VehicleGroupProto.Gfx("")));
            var diesel = new FuelTankProto(db.GetOrThrow<ProductProto>(Ids.Products.Diesel));
            foreach (DynamicEntityProto.ID id in new[] { Ids.Vehicles.TruckT3Fluid, Ids.Vehicles.TruckT3FluidH, Ids.Vehicles.TruckT3Loose, Ids.Vehicles.TruckT3LooseH })
                add(new TruckProto(id, Proto.CreateStr(id, "Haul truck"), EntityCosts.None, 240.Seconds(), new Quantity(180), diesel, Option<VehicleGroupProto>.None, null,
                    ImmutableArray<AttachmentProto>.Empty));
            foreach (DynamicEntityProto.ID id in new[] { Ids.Vehicles.ExcavatorT3, Ids.Vehicles.ExcavatorT3H })
                add(new ExcavatorProto(id, Proto.CreateStr(id, "Mega excavator"), EntityCosts.None, 240.Seconds(), new Quantity(60), diesel));

            // These recipes have no inputs and no outputs, unlike the game's, where each one turns
            // inputs into products.
            foreach (RecipeProto.ID id in new[] { Ids.Recipes.IronCasting, Ids.Recipes.IronSmeltingT1Scrap, Ids.Recipes.SmokeStackExhaust,
                         Ids.Recipes.VehicleParts3AssemblyT1, Ids.Recipes.VehicleParts3AssemblyT2, Ids.Recipes.VehicleParts3AssemblyT3 })
                add(new RecipeProto(id, Proto.CreateStr(id, id.Value), 20.Seconds(), ImmutableArray<RecipeInput>.Empty, ImmutableArray<RecipeOutput>.Empty, Percent.Hundred));

            foreach (Proto.ID id in new[] { Ids.FoodCategories.Carbs, Ids.FoodCategories.Protein, Ids.FoodCategories.Vitamins, Ids.FoodCategories.Treats })
                add(new FoodCategoryProto(id, Proto.CreateStr(id, id.Value)));
            var minesStats = new Proto.ID("UpointsStatsCat_WorldMapMines");
            add(new UpointsStatsCategoryProto(minesStats, Proto.CreateStr(minesStats, "World mines")));
            for (int i = 1; i <= 5; i++)
            {
                var id = new Proto.ID("Disease" + i);
                add(new DiseaseProto(id, Proto.CreateStr(id, "Disease " + i), LocStr.Empty, (10 * i).Percent(), (i / 10.0).Percent(), 6, 50 * i));
            }
        }
    }
}
