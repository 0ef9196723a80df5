// Stand-in for the base game's ids (not the game's code): the base ids that Core's world generator reads.
using Mafi.Core.Entities;
using Mafi.Core.Fleet;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;
using Mafi.Core.Research;

namespace Mafi.Base
{
    public static partial class Ids
    {
        public static partial class Products
        {
            public static readonly ProductProto.ID AluminumScrap = new ProductProto.ID("Product_AluminumScrap");
            public static readonly ProductProto.ID Anesthetics = new ProductProto.ID("Product_Anesthetics");
            public static readonly ProductProto.ID Antibiotics = new ProductProto.ID("Product_Antibiotics");
            public static readonly ProductProto.ID Bauxite = new ProductProto.ID("Product_Bauxite");
            public static readonly ProductProto.ID BlanketFuel = new ProductProto.ID("Product_BlanketFuel");
            public static readonly ProductProto.ID BlanketFuelEnriched = new ProductProto.ID("Product_BlanketFuelEnriched");
            public static readonly ProductProto.ID Bread = new ProductProto.ID("Product_Bread");
            public static readonly ProductProto.ID BrokenGlass = new ProductProto.ID("Product_BrokenGlass");
            public static readonly ProductProto.ID Cake = new ProductProto.ID("Product_Cake");
            public static readonly ProductProto.ID Canola = new ProductProto.ID("Product_Canola");
            public static readonly ProductProto.ID Cement = new ProductProto.ID("Product_Cement");
            public static readonly ProductProto.ID ChemicalFuel = new ProductProto.ID("Product_ChemicalFuel");
            public static readonly ProductProto.ID ChickenCarcass = new ProductProto.ID("Product_ChickenCarcass");
            public static readonly ProductProto.ID Coal = new ProductProto.ID("Product_Coal");
            public static readonly ProductProto.ID CompositeCore = new ProductProto.ID("Product_CompositeCore");
            public static readonly ProductProto.ID CompositeCoreBasic = new ProductProto.ID("Product_CompositeCoreBasic");
            public static readonly ProductProto.ID CompositePanel = new ProductProto.ID("Product_CompositePanel");
            public static readonly ProductProto.ID ConcreteSlab = new ProductProto.ID("Product_ConcreteSlab");
            public static readonly ProductProto.ID ConstructionParts = new ProductProto.ID("Product_ConstructionParts");
            public static readonly ProductProto.ID ConstructionParts2 = new ProductProto.ID("Product_ConstructionParts2");
            public static readonly ProductProto.ID ConstructionParts3 = new ProductProto.ID("Product_ConstructionParts3");
            public static readonly ProductProto.ID ConstructionParts4 = new ProductProto.ID("Product_ConstructionParts4");
            public static readonly ProductProto.ID ConsumerElectronics = new ProductProto.ID("Product_ConsumerElectronics");
            public static readonly ProductProto.ID CookingOil = new ProductProto.ID("Product_CookingOil");
            public static readonly ProductProto.ID Copper = new ProductProto.ID("Product_Copper");
            public static readonly ProductProto.ID CopperOre = new ProductProto.ID("Product_CopperOre");
            public static readonly ProductProto.ID CopperOreCrushed = new ProductProto.ID("Product_CopperOreCrushed");
            public static readonly ProductProto.ID CopperScrap = new ProductProto.ID("Product_CopperScrap");
            public static readonly ProductProto.ID CoreFuel = new ProductProto.ID("Product_CoreFuel");
            public static readonly ProductProto.ID CoreFuelDirty = new ProductProto.ID("Product_CoreFuelDirty");
            public static readonly ProductProto.ID Corn = new ProductProto.ID("Product_Corn");
            public static readonly ProductProto.ID CrewSupplies = new ProductProto.ID("Product_CrewSupplies");
            public static readonly ProductProto.ID Diamond = new ProductProto.ID("Product_Diamond");
            public static readonly ProductProto.ID DiamondPaste = new ProductProto.ID("Product_DiamondPaste");
            public static readonly ProductProto.ID Diesel = new ProductProto.ID("Product_Diesel");
            public static readonly ProductProto.ID Disinfectant = new ProductProto.ID("Product_Disinfectant");
            public static readonly ProductProto.ID Eggs = new ProductProto.ID("Product_Eggs");
            public static readonly ProductProto.ID Electronics = new ProductProto.ID("Product_Electronics");
            public static readonly ProductProto.ID Electronics2 = new ProductProto.ID("Product_Electronics2");
            public static readonly ProductProto.ID FilterMedia = new ProductProto.ID("Product_FilterMedia");
            public static readonly ProductProto.ID FissionProduct = new ProductProto.ID("Product_FissionProduct");
            public static readonly ProductProto.ID Flour = new ProductProto.ID("Product_Flour");
            public static readonly ProductProto.ID FoodPack = new ProductProto.ID("Product_FoodPack");
            public static readonly ProductProto.ID Fruit = new ProductProto.ID("Product_Fruit");
            public static readonly ProductProto.ID FuelGas = new ProductProto.ID("Product_FuelGas");
            public static readonly ProductProto.ID Glass = new ProductProto.ID("Product_Glass");
            public static readonly ProductProto.ID GoldOre = new ProductProto.ID("Product_GoldOre");
            public static readonly ProductProto.ID GoldOreCrushed = new ProductProto.ID("Product_GoldOreCrushed");
            public static readonly ProductProto.ID GoldScrap = new ProductProto.ID("Product_GoldScrap");
            public static readonly ProductProto.ID Graphite = new ProductProto.ID("Product_Graphite");
            public static readonly ProductProto.ID Gravel = new ProductProto.ID("Product_Gravel");
            public static readonly ProductProto.ID HouseholdAppliances = new ProductProto.ID("Product_HouseholdAppliances");
            public static readonly ProductProto.ID HouseholdGoods = new ProductProto.ID("Product_HouseholdGoods");
            public static readonly ProductProto.ID Hydrogen = new ProductProto.ID("Product_Hydrogen");
            public static readonly ProductProto.ID ImpureCopper = new ProductProto.ID("Product_ImpureCopper");
            public static readonly ProductProto.ID Iron = new ProductProto.ID("Product_Iron");
            public static readonly ProductProto.ID IronOre = new ProductProto.ID("Product_IronOre");
            public static readonly ProductProto.ID IronOreCrushed = new ProductProto.ID("Product_IronOreCrushed");
            public static readonly ProductProto.ID IronScrap = new ProductProto.ID("Product_IronScrap");
            public static readonly ProductProto.ID LabEquipment = new ProductProto.ID("Product_LabEquipment");
            public static readonly ProductProto.ID LabEquipment2 = new ProductProto.ID("Product_LabEquipment2");
            public static readonly ProductProto.ID LabEquipment3 = new ProductProto.ID("Product_LabEquipment3");
            public static readonly ProductProto.ID LabEquipment4 = new ProductProto.ID("Product_LabEquipment4");
            public static readonly ProductProto.ID Lens = new ProductProto.ID("Product_Lens");
            public static readonly ProductProto.ID Limestone = new ProductProto.ID("Product_Limestone");
            public static readonly ProductProto.ID LuxuryGoods = new ProductProto.ID("Product_LuxuryGoods");
            public static readonly ProductProto.ID ManufacturedSand = new ProductProto.ID("Product_ManufacturedSand");
            public static readonly ProductProto.ID Meat = new ProductProto.ID("Product_Meat");
            public static readonly ProductProto.ID MeatTrimmings = new ProductProto.ID("Product_MeatTrimmings");
            public static readonly ProductProto.ID MedicalEquipment = new ProductProto.ID("Product_MedicalEquipment");
            public static readonly ProductProto.ID MedicalSupplies = new ProductProto.ID("Product_MedicalSupplies");
            public static readonly ProductProto.ID MedicalSupplies2 = new ProductProto.ID("Product_MedicalSupplies2");
            public static readonly ProductProto.ID MedicalSupplies3 = new ProductProto.ID("Product_MedicalSupplies3");
            public static readonly ProductProto.ID Microchips = new ProductProto.ID("Product_Microchips");
            public static readonly ProductProto.ID Morphine = new ProductProto.ID("Product_Morphine");
            public static readonly ProductProto.ID MoxRod = new ProductProto.ID("Product_MoxRod");
            public static readonly ProductProto.ID OfficeSupplies = new ProductProto.ID("Product_OfficeSupplies");
            public static readonly ProductProto.ID PCB = new ProductProto.ID("Product_PCB");
            public static readonly ProductProto.ID Paper = new ProductProto.ID("Product_Paper");
            public static readonly ProductProto.ID Plastic = new ProductProto.ID("Product_Plastic");
            public static readonly ProductProto.ID Plutonium = new ProductProto.ID("Product_Plutonium");
            public static readonly ProductProto.ID PolySilicon = new ProductProto.ID("Product_PolySilicon");
            public static readonly ProductProto.ID Poppy = new ProductProto.ID("Product_Poppy");
            public static readonly ProductProto.ID Potato = new ProductProto.ID("Product_Potato");
            public static readonly ProductProto.ID Quartz = new ProductProto.ID("Product_Quartz");
            public static readonly ProductProto.ID QuartzCrushed = new ProductProto.ID("Product_QuartzCrushed");
            public static readonly ProductProto.ID RailParts = new ProductProto.ID("Product_RailParts");
            public static readonly ProductProto.ID Rock = new ProductProto.ID("Product_Rock");
            public static readonly ProductProto.ID Rubber = new ProductProto.ID("Product_Rubber");
            public static readonly ProductProto.ID Sand = new ProductProto.ID("Product_Sand");
            public static readonly ProductProto.ID SapphireWafer = new ProductProto.ID("Product_SapphireWafer");
            public static readonly ProductProto.ID Sausage = new ProductProto.ID("Product_Sausage");
            public static readonly ProductProto.ID Server = new ProductProto.ID("Product_Server");
            public static readonly ProductProto.ID SiliconWafer = new ProductProto.ID("Product_SiliconWafer");
            public static readonly ProductProto.ID Slag = new ProductProto.ID("Product_Slag");
            public static readonly ProductProto.ID SlagCrushed = new ProductProto.ID("Product_SlagCrushed");
            public static readonly ProductProto.ID Snack = new ProductProto.ID("Product_Snack");
            public static readonly ProductProto.ID SolarCell = new ProductProto.ID("Product_SolarCell");
            public static readonly ProductProto.ID SolarCellMono = new ProductProto.ID("Product_SolarCellMono");
            public static readonly ProductProto.ID Soybean = new ProductProto.ID("Product_Soybean");
            public static readonly ProductProto.ID SpaceProbeParts = new ProductProto.ID("Product_SpaceProbeParts");
            public static readonly ProductProto.ID SpaceStationParts1 = new ProductProto.ID("Product_SpaceStationParts1");
            public static readonly ProductProto.ID SpaceStationParts2 = new ProductProto.ID("Product_SpaceStationParts2");
            public static readonly ProductProto.ID SpentFuel = new ProductProto.ID("Product_SpentFuel");
            public static readonly ProductProto.ID SpentMox = new ProductProto.ID("Product_SpentMox");
            public static readonly ProductProto.ID Sulfur = new ProductProto.ID("Product_Sulfur");
            public static readonly ProductProto.ID Sugar = new ProductProto.ID("Product_Sugar");
            public static readonly ProductProto.ID SugarCane = new ProductProto.ID("Product_SugarCane");
            public static readonly ProductProto.ID TitaniumOre = new ProductProto.ID("Product_TitaniumOre");
            public static readonly ProductProto.ID TitaniumOreCrushed = new ProductProto.ID("Product_TitaniumOreCrushed");
            public static readonly ProductProto.ID Tofu = new ProductProto.ID("Product_Tofu");
            public static readonly ProductProto.ID UraniumDepleted = new ProductProto.ID("Product_UraniumDepleted");
            public static readonly ProductProto.ID UraniumEnriched = new ProductProto.ID("Product_UraniumEnriched");
            public static readonly ProductProto.ID UraniumEnriched20 = new ProductProto.ID("Product_UraniumEnriched20");
            public static readonly ProductProto.ID UraniumOre = new ProductProto.ID("Product_UraniumOre");
            public static readonly ProductProto.ID UraniumOreCrushed = new ProductProto.ID("Product_UraniumOreCrushed");
            public static readonly ProductProto.ID UraniumReprocessed = new ProductProto.ID("Product_UraniumReprocessed");
            public static readonly ProductProto.ID UraniumRod = new ProductProto.ID("Product_UraniumRod");
            public static readonly ProductProto.ID Vegetables = new ProductProto.ID("Product_Vegetables");
            public static readonly ProductProto.ID VehicleParts = new ProductProto.ID("Product_VehicleParts");
            public static readonly ProductProto.ID VehicleParts2 = new ProductProto.ID("Product_VehicleParts2");
            public static readonly ProductProto.ID VehicleParts3 = new ProductProto.ID("Product_VehicleParts3");
            public static readonly ProductProto.ID Waste = new ProductProto.ID("Product_Waste");
            public static readonly ProductProto.ID Wheat = new ProductProto.ID("Product_Wheat");
            public static readonly ProductProto.ID Wood = new ProductProto.ID("Product_Wood");
            public static readonly ProductProto.ID Woodchips = new ProductProto.ID("Product_Woodchips");
            public static readonly ProductProto.ID Yellowcake = new ProductProto.ID("Product_Yellowcake");
        }

        public static partial class World
        {
            public static readonly EntityProto.ID BauxiteMine = new EntityProto.ID("BauxiteMine");
            public static readonly EntityProto.ID CargoShipWreckCost1 = new EntityProto.ID("CargoShipWreckCost1");
            public static readonly EntityProto.ID CargoShipWreckCost2 = new EntityProto.ID("CargoShipWreckCost2");
            public static readonly EntityProto.ID CoalMine = new EntityProto.ID("CoalMine");
            public static readonly EntityProto.ID LimestoneMine = new EntityProto.ID("LimestoneMine");
            public static readonly EntityProto.ID OilRigCost1 = new EntityProto.ID("OilRigCost1");
            public static readonly EntityProto.ID OilRigCost2 = new EntityProto.ID("OilRigCost2");
            public static readonly EntityProto.ID OilRigCost3 = new EntityProto.ID("OilRigCost3");
            public static readonly EntityProto.ID QuartzMine = new EntityProto.ID("QuartzMine");
            public static readonly EntityProto.ID RockMine = new EntityProto.ID("RockMine");
            public static readonly EntityProto.ID Settlement1 = new EntityProto.ID("Settlement1");
            public static readonly EntityProto.ID Settlement2 = new EntityProto.ID("Settlement2");
            public static readonly EntityProto.ID Settlement3 = new EntityProto.ID("Settlement3");
            public static readonly EntityProto.ID Settlement4 = new EntityProto.ID("Settlement4");
            public static readonly EntityProto.ID Settlement5 = new EntityProto.ID("Settlement5");
            public static readonly EntityProto.ID SettlementForFuel = new EntityProto.ID("SettlementForFuel");
            public static readonly EntityProto.ID SettlementForShips = new EntityProto.ID("SettlementForShips");
            public static readonly EntityProto.ID SettlementForUranium = new EntityProto.ID("SettlementForUranium");
            public static readonly EntityProto.ID SulfurMine = new EntityProto.ID("SulfurMine");
            public static readonly EntityProto.ID UraniumMine = new EntityProto.ID("UraniumMine");
            public static readonly EntityProto.ID WaterWell = new EntityProto.ID("WaterWell");
        }

        public static partial class Technology
        {
            public static readonly TechnologyProto.ID CanolaSeeds = new TechnologyProto.ID("CanolaSeeds");
            public static readonly TechnologyProto.ID CargoShip = new TechnologyProto.ID("CargoShip");
            public static readonly TechnologyProto.ID CornSeeds = new TechnologyProto.ID("CornSeeds");
            public static readonly TechnologyProto.ID FruitSeeds = new TechnologyProto.ID("FruitSeeds");
            public static readonly TechnologyProto.ID Microchip = new TechnologyProto.ID("Microchip");
            public static readonly TechnologyProto.ID NuclearEnergy = new TechnologyProto.ID("NuclearEnergy");
            public static readonly TechnologyProto.ID OilDrilling = new TechnologyProto.ID("OilDrilling");
            public static readonly TechnologyProto.ID PoppySeeds = new TechnologyProto.ID("PoppySeeds");
            public static readonly TechnologyProto.ID ShipRadar = new TechnologyProto.ID("ShipRadar");
            public static readonly TechnologyProto.ID ShipRadarT2 = new TechnologyProto.ID("ShipRadarT2");
            public static readonly TechnologyProto.ID SoybeansSeeds = new TechnologyProto.ID("SoybeansSeeds");
            public static readonly TechnologyProto.ID SugarCaneSeeds = new TechnologyProto.ID("SugarCaneSeeds");
            public static readonly TechnologyProto.ID WheatSeeds = new TechnologyProto.ID("WheatSeeds");
        }

        public static partial class Islands
        {
            public static readonly Proto.ID HomeIsland = new Proto.ID("HomeIsland");
        }

        public static partial class Fleet
        {
            public static partial class Hulls
            {
                public static readonly FleetEntityHullProto.ID Battleship = new FleetEntityHullProto.ID("Battleship");
                public static readonly FleetEntityHullProto.ID Cruiser = new FleetEntityHullProto.ID("Cruiser");
                public static readonly FleetEntityHullProto.ID Scout = new FleetEntityHullProto.ID("Scout");
            }

            public static partial class Weapons
            {
                public static readonly FleetEntityPartProto.ID Gun0 = new FleetEntityPartProto.ID("Gun0");
            }
        }
    }
}
