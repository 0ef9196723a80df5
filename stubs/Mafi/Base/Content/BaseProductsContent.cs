// Stand-in for the base game's content (not the game's code): one product proto for each base
// product id, of the kind the mods' recipes and lookups need.
using System;
using System.Linq;
using System.Reflection;
using Mafi.Core;
using Mafi.Core.Mods;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;

namespace Mafi.Base.Content
{
    public class BaseProductsContent : IModData
    {
        private static readonly string[] s_loose =
        {
            "AluminumScrap", "Bauxite", "Biomass", "BrokenGlass", "Cement", "Coal", "Compost", "CopperOre", "CopperOreCrushed",
            "CopperScrap", "Dirt", "FertilizerChemical", "FertilizerOrganic", "Flour", "GoldOre", "GoldOreCrushed", "GoldScrap",
            "Graphite", "Gravel", "IronOre", "IronOreCrushed", "IronScrap", "Limestone", "ManufacturedSand", "Quartz",
            "QuartzCrushed", "Rock", "Salt", "Sand", "Slag", "SlagCrushed", "Sludge", "Sugar", "Sulfur", "TitaniumOre",
            "TitaniumOreCrushed", "UraniumOre", "UraniumOreCrushed", "Woodchips", "Yellowcake", "Waste", "Canola", "Corn",
            "Potato", "Soybean", "Wheat", "Poppy", "SugarCane", "Fruit", "Vegetables", "FissionProduct", "DiamondPaste",
        };

        private static readonly string[] s_fluid =
        {
            "Ammonia", "Brine", "CrudeOil", "CarbonDioxide", "ChemicalFuel", "Chlorine", "CookingOil", "Diesel", "Ethanol", "Exhaust",
            "FuelGas", "HeavyOil", "Hydrogen", "LightOil", "MediumOil", "Naphtha", "Nitrogen", "Oil", "Oxygen", "PollutedWater",
            "Seawater", "SourWater", "SteamDepleted", "SteamHi", "SteamSp", "WasteWater", "Water", "Disinfectant",
            "MoltenAluminum", "MoltenCopper", "MoltenGlass", "MoltenIron",
        };

        private static readonly string[] s_virtual = { "PollutedAir", "MaintenanceT1", "MaintenanceT2", "MaintenanceT3" };

        public void RegisterData(ProtoRegistrator registrator)
        {
            foreach (FieldInfo field in typeof(Ids.Products).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                var id = (ProductProto.ID)field.GetValue(null);
                if (registrator.PrototypesDb.Get(id).HasValue)
                    continue;
                Proto.Str str = Proto.CreateStr(id, field.Name);
                var gfx = new ProductProto.Gfx(Option<string>.None, $"Assets/Base/Products/Icons/{field.Name}.svg");
                ProductProto product = s_loose.Contains(field.Name) ? new LooseProductProto(id, str, gfx)
                    : s_fluid.Contains(field.Name) ? new FluidProductProto(id, str, gfx)
                    : s_virtual.Contains(field.Name) ? new VirtualProductProto(id, str, gfx)
                    : new CountableProductProto(id, str, gfx);
                registrator.PrototypesDb.Add(product);
            }
            foreach (ProductProto.ID id in new[] { IdsCore.Products.Electricity, IdsCore.Products.MechanicalPower })
                registrator.PrototypesDb.Add(new VirtualProductProto(id, Proto.CreateStr(id, id.Value), null));
            registrator.PrototypesDb.Add(new VirtualResourceProductProto(IdsCore.Products.VirtualCrudeOil,
                Proto.CreateStr(IdsCore.Products.VirtualCrudeOil, "Crude oil (in ground)"), null));
        }
    }
}
