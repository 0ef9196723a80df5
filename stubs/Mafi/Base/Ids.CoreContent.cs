// Stand-in for the base game's ids (not the game's code): the base ids that Core's content reads.
using Mafi.Core.Entities;
using Mafi.Core.Entities.Dynamic;
using Mafi.Core.Entities.Static;
using Mafi.Core.Factory.Machines;
using Mafi.Core.Factory.Recipes;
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
            public static readonly ProductProto.ID MaintenanceT1 = new ProductProto.ID("Product_Maintenance1");
            public static readonly ProductProto.ID CrudeOil = new ProductProto.ID("Product_CrudeOil");
            public static readonly ProductProto.ID Aluminum = new ProductProto.ID("Product_Aluminum");
            public static readonly ProductProto.ID Ammonia = new ProductProto.ID("Product_Ammonia");
            public static readonly ProductProto.ID Biomass = new ProductProto.ID("Product_Biomass");
            public static readonly ProductProto.ID Brine = new ProductProto.ID("Product_Brine");
            public static readonly ProductProto.ID CarbonDioxide = new ProductProto.ID("Product_CarbonDioxide");
            public static readonly ProductProto.ID Chlorine = new ProductProto.ID("Product_Chlorine");
            public static readonly ProductProto.ID Compost = new ProductProto.ID("Product_Compost");
            public static readonly ProductProto.ID Dirt = new ProductProto.ID("Product_Dirt");
            public static readonly ProductProto.ID Electronics3 = new ProductProto.ID("Product_Electronics3");
            public static readonly ProductProto.ID Electronics4 = new ProductProto.ID("Product_Electronics4");
            public static readonly ProductProto.ID Ethanol = new ProductProto.ID("Product_Ethanol");
            public static readonly ProductProto.ID Exhaust = new ProductProto.ID("Product_Exhaust");
            public static readonly ProductProto.ID FertilizerChemical = new ProductProto.ID("Product_FertilizerChemical");
            public static readonly ProductProto.ID FertilizerOrganic = new ProductProto.ID("Product_FertilizerOrganic");
            public static readonly ProductProto.ID Gold = new ProductProto.ID("Product_Gold");
            public static readonly ProductProto.ID HeavyOil = new ProductProto.ID("Product_HeavyOil");
            public static readonly ProductProto.ID LightOil = new ProductProto.ID("Product_LightOil");
            public static readonly ProductProto.ID MaintenanceT2 = new ProductProto.ID("Product_Maintenance2");
            public static readonly ProductProto.ID MaintenanceT3 = new ProductProto.ID("Product_Maintenance3");
            public static readonly ProductProto.ID MechanicalParts = new ProductProto.ID("Product_MechanicalParts");
            public static readonly ProductProto.ID MediumOil = new ProductProto.ID("Product_MediumOil");
            public static readonly ProductProto.ID MicrochipsStage4B = new ProductProto.ID("Product_MicrochipsStage4B");
            public static readonly ProductProto.ID MoltenAluminum = new ProductProto.ID("Product_MoltenAluminum");
            public static readonly ProductProto.ID MoltenCopper = new ProductProto.ID("Product_MoltenCopper");
            public static readonly ProductProto.ID MoltenGlass = new ProductProto.ID("Product_MoltenGlass");
            public static readonly ProductProto.ID MoltenIron = new ProductProto.ID("Product_MoltenIron");
            public static readonly ProductProto.ID Naphtha = new ProductProto.ID("Product_Naphtha");
            public static readonly ProductProto.ID Nitrogen = new ProductProto.ID("Product_Nitrogen");
            public static readonly ProductProto.ID Oil = new ProductProto.ID("Product_Oil");
            public static readonly ProductProto.ID Oxygen = new ProductProto.ID("Product_Oxygen");
            public static readonly ProductProto.ID PollutedAir = new ProductProto.ID("Product_PollutedAir");
            public static readonly ProductProto.ID PollutedWater = new ProductProto.ID("Product_PollutedWater");
            public static readonly ProductProto.ID Recyclables = new ProductProto.ID("Product_Recyclables");
            public static readonly ProductProto.ID Salt = new ProductProto.ID("Product_Salt");
            public static readonly ProductProto.ID Seawater = new ProductProto.ID("Product_Seawater");
            public static readonly ProductProto.ID Sludge = new ProductProto.ID("Product_Sludge");
            public static readonly ProductProto.ID SourWater = new ProductProto.ID("Product_SourWater");
            public static readonly ProductProto.ID SteamDepleted = new ProductProto.ID("Product_SteamDepleted");
            public static readonly ProductProto.ID SteamHi = new ProductProto.ID("Product_SteamHi");
            public static readonly ProductProto.ID SteamSp = new ProductProto.ID("Product_SteamSp");
            public static readonly ProductProto.ID Steel = new ProductProto.ID("Product_Steel");
            public static readonly ProductProto.ID TitaniumAlloy = new ProductProto.ID("Product_TitaniumAlloy");
            public static readonly ProductProto.ID TreeSapling = new ProductProto.ID("Product_TreeSapling");
            public static readonly ProductProto.ID WastePressed = new ProductProto.ID("Product_WastePressed");
            public static readonly ProductProto.ID WasteWater = new ProductProto.ID("Product_WasteWater");
            public static readonly ProductProto.ID Water = new ProductProto.ID("Product_Water");
        }

        public static partial class Buildings
        {
            public static readonly StaticEntityProto.ID BarrierCorner = new StaticEntityProto.ID("BarrierCorner");
            public static readonly StaticEntityProto.ID BarrierCross = new StaticEntityProto.ID("BarrierCross");
            public static readonly StaticEntityProto.ID BarrierEnding = new StaticEntityProto.ID("BarrierEnding");
            public static readonly StaticEntityProto.ID BarrierStraight1 = new StaticEntityProto.ID("BarrierStraight1");
            public static readonly StaticEntityProto.ID BarrierTee = new StaticEntityProto.ID("BarrierTee");
            public static readonly StaticEntityProto.ID FuelStationT3 = new StaticEntityProto.ID("FuelStationT3");
            public static readonly StaticEntityProto.ID MaintenanceDepotT1 = new StaticEntityProto.ID("MaintenanceDepotT1");
            public static readonly StaticEntityProto.ID RetainingWallCorner = new StaticEntityProto.ID("RetainingWallCorner");
            public static readonly StaticEntityProto.ID RetainingWallCross = new StaticEntityProto.ID("RetainingWallCross");
            public static readonly StaticEntityProto.ID RetainingWallStraight1 = new StaticEntityProto.ID("RetainingWallStraight1");
            public static readonly StaticEntityProto.ID RetainingWallStraight4 = new StaticEntityProto.ID("RetainingWallStraight4");
            public static readonly StaticEntityProto.ID RetainingWallTee = new StaticEntityProto.ID("RetainingWallTee");
            public static readonly StaticEntityProto.ID SettlementFoodModule = new StaticEntityProto.ID("SettlementFoodModule");
            public static readonly StaticEntityProto.ID SettlementFoodModuleT2 = new StaticEntityProto.ID("SettlementFoodModuleT2");
            public static readonly StaticEntityProto.ID VehiclesDepot = new StaticEntityProto.ID("VehiclesDepot");
            public static readonly StaticEntityProto.ID VehiclesDepotT2 = new StaticEntityProto.ID("VehiclesDepotT2");
            public static readonly StaticEntityProto.ID VehiclesDepotT3 = new StaticEntityProto.ID("VehiclesDepotT3");
        }

        public static partial class FoodCategories
        {
            public static readonly Proto.ID Carbs = new Proto.ID("Carbs");
            public static readonly Proto.ID Protein = new Proto.ID("Protein");
            public static readonly Proto.ID Treats = new Proto.ID("Treats");
            public static readonly Proto.ID Vitamins = new Proto.ID("Vitamins");
        }

        public static partial class Islands
        {
        }

        public static partial class Machines
        {
            public static readonly MachineProto.ID AirSeparator = new MachineProto.ID("AirSeparator");
            public static readonly MachineProto.ID AssemblyElectrified = new MachineProto.ID("AssemblyElectrified");
            public static readonly MachineProto.ID AssemblyElectrifiedT2 = new MachineProto.ID("AssemblyElectrifiedT2");
            public static readonly MachineProto.ID AssemblyManual = new MachineProto.ID("AssemblyManual");
            public static readonly MachineProto.ID AssemblyRoboticT1 = new MachineProto.ID("AssemblyRoboticT1");
            public static readonly MachineProto.ID AssemblyRoboticT2 = new MachineProto.ID("AssemblyRoboticT2");
            public static readonly MachineProto.ID BoilerGas = new MachineProto.ID("BoilerGas");
            public static readonly MachineProto.ID Caster = new MachineProto.ID("Caster");
            public static readonly MachineProto.ID CharcoalMaker = new MachineProto.ID("CharcoalMaker");
            public static readonly MachineProto.ID ChemicalPlant = new MachineProto.ID("ChemicalPlant");
            public static readonly MachineProto.ID ChemicalPlant2 = new MachineProto.ID("ChemicalPlant2");
            public static readonly MachineProto.ID Compactor = new MachineProto.ID("Compactor");
            public static readonly MachineProto.ID CrusherLarge = new MachineProto.ID("CrusherLarge");
            public static readonly MachineProto.ID DistillationColumn = new MachineProto.ID("DistillationColumn");
            public static readonly MachineProto.ID Electrolyzer = new MachineProto.ID("Electrolyzer");
            public static readonly MachineProto.ID ElectrolyzerT2 = new MachineProto.ID("ElectrolyzerT2");
            public static readonly MachineProto.ID EvaporationPondHeated = new MachineProto.ID("EvaporationPondHeated");
            public static readonly MachineProto.ID ExhaustScrubber = new MachineProto.ID("ExhaustScrubber");
            public static readonly MachineProto.ID Flare = new MachineProto.ID("Flare");
            public static readonly MachineProto.ID HydroCrackerT1 = new MachineProto.ID("HydroCrackerT1");
            public static readonly MachineProto.ID HydrogenReformer = new MachineProto.ID("HydrogenReformer");
            public static readonly MachineProto.ID IncinerationPlant = new MachineProto.ID("IncinerationPlant");
            public static readonly MachineProto.ID IndustrialMixer = new MachineProto.ID("IndustrialMixer");
            public static readonly MachineProto.ID IndustrialMixerT2 = new MachineProto.ID("IndustrialMixerT2");
            public static readonly MachineProto.ID MicrochipMachineT2 = new MachineProto.ID("MicrochipMachineT2");
            public static readonly MachineProto.ID NuclearFuelReprocessingPlant = new MachineProto.ID("NuclearFuelReprocessingPlant");
            public static readonly MachineProto.ID Shredder = new MachineProto.ID("Shredder");
            public static readonly MachineProto.ID SiliconReactor = new MachineProto.ID("SiliconReactor");
            public static readonly MachineProto.ID SmeltingFurnaceT1 = new MachineProto.ID("SmeltingFurnaceT1");
            public static readonly MachineProto.ID SmokeStack = new MachineProto.ID("SmokeStack");
            public static readonly MachineProto.ID SmokeStackLarge = new MachineProto.ID("SmokeStackLarge");
            public static readonly MachineProto.ID SolidBurner = new MachineProto.ID("SolidBurner");
            public static readonly MachineProto.ID SourWaterStripper = new MachineProto.ID("SourWaterStripper");
            public static readonly MachineProto.ID ThermalDesalinator = new MachineProto.ID("ThermalDesalinator");
            public static readonly MachineProto.ID UraniumEnrichmentPlant = new MachineProto.ID("UraniumEnrichmentPlant");
            public static readonly MachineProto.ID WasteDump = new MachineProto.ID("WasteDump");
            public static readonly MachineProto.ID WaterChiller = new MachineProto.ID("WaterChiller");
            public static readonly MachineProto.ID WaterTreatmentPlant = new MachineProto.ID("WaterTreatmentPlant");
        }

        public static partial class Recipes
        {
            public static readonly RecipeProto.ID IronCasting = new RecipeProto.ID("IronCasting");
            public static readonly RecipeProto.ID IronSmeltingT1Scrap = new RecipeProto.ID("IronSmeltingT1Scrap");
            public static readonly RecipeProto.ID SmokeStackExhaust = new RecipeProto.ID("SmokeStackExhaust");
            public static readonly RecipeProto.ID VehicleParts3AssemblyT1 = new RecipeProto.ID("VehicleParts3AssemblyT1");
            public static readonly RecipeProto.ID VehicleParts3AssemblyT2 = new RecipeProto.ID("VehicleParts3AssemblyT2");
            public static readonly RecipeProto.ID VehicleParts3AssemblyT3 = new RecipeProto.ID("VehicleParts3AssemblyT3");
        }

        /// <summary>A research id that a machine, transport or technology of the same name takes carries a "Research_" prefix.</summary>
        public static partial class Research
        {
            public static readonly ResearchNodeProto.ID ResearchLab5 = new ResearchNodeProto.ID("ResearchLab5");
            public static readonly ResearchNodeProto.ID ShipRadar = new ResearchNodeProto.ID("Research_ShipRadar");
            public static readonly ResearchNodeProto.ID AluminumSmelting = new ResearchNodeProto.ID("AluminumSmelting");
            public static readonly ResearchNodeProto.ID ArcFurnace2 = new ResearchNodeProto.ID("ArcFurnace2");
            public static readonly ResearchNodeProto.ID AsteroidBooster = new ResearchNodeProto.ID("AsteroidBooster");
            public static readonly ResearchNodeProto.ID Biofuel = new ResearchNodeProto.ID("Biofuel");
            public static readonly ResearchNodeProto.ID CargoDepot = new ResearchNodeProto.ID("CargoDepot");
            public static readonly ResearchNodeProto.ID CargoDepot2 = new ResearchNodeProto.ID("CargoDepot2");
            public static readonly ResearchNodeProto.ID ChemicalPlant2 = new ResearchNodeProto.ID("Research_ChemicalPlant2");
            public static readonly ResearchNodeProto.ID ConcreteAdvanced = new ResearchNodeProto.ID("ConcreteAdvanced");
            public static readonly ResearchNodeProto.ID ConveyorBelts = new ResearchNodeProto.ID("ConveyorBelts");
            public static readonly ResearchNodeProto.ID ConveyorBeltsT2 = new ResearchNodeProto.ID("ConveyorBeltsT2");
            public static readonly ResearchNodeProto.ID ConveyorBeltsT3 = new ResearchNodeProto.ID("ConveyorBeltsT3");
            public static readonly ResearchNodeProto.ID ConveyorRouting = new ResearchNodeProto.ID("ConveyorRouting");
            public static readonly ResearchNodeProto.ID Cp2Packing = new ResearchNodeProto.ID("Cp2Packing");
            public static readonly ResearchNodeProto.ID Cp3Packing = new ResearchNodeProto.ID("Cp3Packing");
            public static readonly ResearchNodeProto.ID CpPacking = new ResearchNodeProto.ID("CpPacking");
            public static readonly ResearchNodeProto.ID Engine2 = new ResearchNodeProto.ID("Engine2");
            public static readonly ResearchNodeProto.ID Engine3 = new ResearchNodeProto.ID("Engine3");
            public static readonly ResearchNodeProto.ID ExhaustFiltration = new ResearchNodeProto.ID("ExhaustFiltration");
            public static readonly ResearchNodeProto.ID FoodMarket2 = new ResearchNodeProto.ID("FoodMarket2");
            public static readonly ResearchNodeProto.ID Housing3 = new ResearchNodeProto.ID("Housing3");
            public static readonly ResearchNodeProto.ID HydrogenCell = new ResearchNodeProto.ID("HydrogenCell");
            public static readonly ResearchNodeProto.ID HydrogenReforming = new ResearchNodeProto.ID("HydrogenReforming");
            public static readonly ResearchNodeProto.ID IronSmeltingScrap = new ResearchNodeProto.ID("IronSmeltingScrap");
            public static readonly ResearchNodeProto.ID LogisticsZones = new ResearchNodeProto.ID("LogisticsZones");
            public static readonly ResearchNodeProto.ID MaintenanceDepot = new ResearchNodeProto.ID("MaintenanceDepot");
            public static readonly ResearchNodeProto.ID MicrochipProduction2 = new ResearchNodeProto.ID("MicrochipProduction2");
            public static readonly ResearchNodeProto.ID PipeTransports = new ResearchNodeProto.ID("PipeTransports");
            public static readonly ResearchNodeProto.ID PipeTransportsT2 = new ResearchNodeProto.ID("PipeTransportsT2");
            public static readonly ResearchNodeProto.ID PipeTransportsT3 = new ResearchNodeProto.ID("PipeTransportsT3");
            public static readonly ResearchNodeProto.ID ResearchLab2 = new ResearchNodeProto.ID("ResearchLab2");
            public static readonly ResearchNodeProto.ID ResearchLab3 = new ResearchNodeProto.ID("ResearchLab3");
            public static readonly ResearchNodeProto.ID ResearchLab4 = new ResearchNodeProto.ID("ResearchLab4");
            public static readonly ResearchNodeProto.ID RetainingWalls = new ResearchNodeProto.ID("RetainingWalls");
            public static readonly ResearchNodeProto.ID Rocket2 = new ResearchNodeProto.ID("Rocket2");
            public static readonly ResearchNodeProto.ID ShipArmor = new ResearchNodeProto.ID("ShipArmor");
            public static readonly ResearchNodeProto.ID ShipArmor2 = new ResearchNodeProto.ID("ShipArmor2");
            public static readonly ResearchNodeProto.ID ShipFuelTankUpgrade = new ResearchNodeProto.ID("ShipFuelTankUpgrade");
            public static readonly ResearchNodeProto.ID ShipRadar2 = new ResearchNodeProto.ID("ShipRadar2");
            public static readonly ResearchNodeProto.ID ShipWeapons = new ResearchNodeProto.ID("ShipWeapons");
            public static readonly ResearchNodeProto.ID ShipWeapons2 = new ResearchNodeProto.ID("ShipWeapons2");
            public static readonly ResearchNodeProto.ID ShipWeapons3 = new ResearchNodeProto.ID("ShipWeapons3");
            public static readonly ResearchNodeProto.ID SolarPanels2 = new ResearchNodeProto.ID("SolarPanels2");
            public static readonly ResearchNodeProto.ID Stacker = new ResearchNodeProto.ID("Research_Stacker");
            public static readonly ResearchNodeProto.ID StackerT2 = new ResearchNodeProto.ID("StackerT2");
            public static readonly ResearchNodeProto.ID SteelSmelting = new ResearchNodeProto.ID("SteelSmelting");
            public static readonly ResearchNodeProto.ID Storage2 = new ResearchNodeProto.ID("Storage2");
            public static readonly ResearchNodeProto.ID SuperPressSteam = new ResearchNodeProto.ID("SuperPressSteam");
            public static readonly ResearchNodeProto.ID ThermalStorage = new ResearchNodeProto.ID("ThermalStorage");
            public static readonly ResearchNodeProto.ID TitaniumSmelting = new ResearchNodeProto.ID("TitaniumSmelting");
            public static readonly ResearchNodeProto.ID TradeDock = new ResearchNodeProto.ID("TradeDock");
            public static readonly ResearchNodeProto.ID TransportsBalancing = new ResearchNodeProto.ID("TransportsBalancing");
            public static readonly ResearchNodeProto.ID TransportsLifts = new ResearchNodeProto.ID("TransportsLifts");
            public static readonly ResearchNodeProto.ID VehicleAndMining = new ResearchNodeProto.ID("VehicleAndMining");
            public static readonly ResearchNodeProto.ID VehicleAssembly2 = new ResearchNodeProto.ID("VehicleAssembly2");
            public static readonly ResearchNodeProto.ID VehicleAssembly3 = new ResearchNodeProto.ID("VehicleAssembly3");
            public static readonly ResearchNodeProto.ID VehicleAssembly3H = new ResearchNodeProto.ID("VehicleAssembly3H");
            public static readonly ResearchNodeProto.ID VehicleCapIncrease = new ResearchNodeProto.ID("VehicleCapIncrease");
            public static readonly ResearchNodeProto.ID VehicleCapIncrease2 = new ResearchNodeProto.ID("VehicleCapIncrease2");
            public static readonly ResearchNodeProto.ID VehicleCapIncrease6 = new ResearchNodeProto.ID("VehicleCapIncrease6");
            public static readonly ResearchNodeProto.ID WaterRecovery = new ResearchNodeProto.ID("WaterRecovery");
        }

        public static partial class Technology
        {
        }

        public static partial class ToolbarCategories
        {
            public static readonly Proto.ID Buildings = new Proto.ID("Buildings");
            public static readonly Proto.ID Terrain = new Proto.ID("Terrain");
            public static readonly Proto.ID Housing = new Proto.ID("Housing");
            public static readonly Proto.ID Docks = new Proto.ID("Docks");
            public static readonly Proto.ID Vehicles = new Proto.ID("Vehicles");
            public static readonly Proto.ID MachinesFood = new Proto.ID("MachinesFood");
            public static readonly Proto.ID Oil_Distillation = new Proto.ID("Oil_Distillation");
            public static readonly Proto.ID Power_General = new Proto.ID("Power_General");
            public static readonly Proto.ID Production_General = new Proto.ID("Production_General");
            public static readonly Proto.ID Production_Maintenance = new Proto.ID("Production_Maintenance");
            public static readonly Proto.ID Smelting_Copper = new Proto.ID("Smelting_Copper");
            public static readonly Proto.ID Smelting_Glass = new Proto.ID("Smelting_Glass");
            public static readonly Proto.ID Smelting_Iron = new Proto.ID("Smelting_Iron");
            public static readonly Proto.ID Smelting_Silicon = new Proto.ID("Smelting_Silicon");
            public static readonly Proto.ID Smelting_Titanium = new Proto.ID("Smelting_Titanium");
            public static readonly Proto.ID Trains_Structures = new Proto.ID("Trains_Structures");
            public static readonly Proto.ID Transports_Loose = new Proto.ID("Transports_Loose");
            public static readonly Proto.ID Water = new Proto.ID("Water");
        }

        public static partial class Transports
        {
            public static readonly StaticEntityProto.ID FlatConveyor = new StaticEntityProto.ID("FlatConveyor");
            public static readonly StaticEntityProto.ID FlatConveyorT2 = new StaticEntityProto.ID("FlatConveyorT2");
            public static readonly StaticEntityProto.ID FlatConveyorT3 = new StaticEntityProto.ID("FlatConveyorT3");
            public static readonly StaticEntityProto.ID LooseMaterialConveyor = new StaticEntityProto.ID("LooseMaterialConveyor");
            public static readonly StaticEntityProto.ID LooseMaterialConveyorT2 = new StaticEntityProto.ID("LooseMaterialConveyorT2");
            public static readonly StaticEntityProto.ID LooseMaterialConveyorT3 = new StaticEntityProto.ID("LooseMaterialConveyorT3");
            public static readonly StaticEntityProto.ID MoltenMetalChannel = new StaticEntityProto.ID("MoltenMetalChannel");
            public static readonly StaticEntityProto.ID PipeT1 = new StaticEntityProto.ID("PipeT1");
            public static readonly StaticEntityProto.ID PipeT2 = new StaticEntityProto.ID("PipeT2");
            public static readonly StaticEntityProto.ID PipeT3 = new StaticEntityProto.ID("PipeT3");
            public static readonly StaticEntityProto.ID PipeT4 = new StaticEntityProto.ID("PipeT4");
            public static readonly StaticEntityProto.ID Stacker = new StaticEntityProto.ID("Stacker");
        }

        public static partial class VehicleGroups
        {
            public static readonly Proto.ID TrucksT3 = new Proto.ID("TrucksT3");
        }

        public static partial class Vehicles
        {
            public static readonly DynamicEntityProto.ID ExcavatorT3 = new DynamicEntityProto.ID("ExcavatorT3");
            public static readonly DynamicEntityProto.ID ExcavatorT3H = new DynamicEntityProto.ID("ExcavatorT3H");
            public static readonly DynamicEntityProto.ID TreePlanterT1 = new DynamicEntityProto.ID("TreePlanterT1");
            public static readonly DynamicEntityProto.ID TruckT1 = new DynamicEntityProto.ID("TruckT1");
            public static readonly DynamicEntityProto.ID TruckT2 = new DynamicEntityProto.ID("TruckT2");
            public static readonly DynamicEntityProto.ID TruckT3Fluid = new DynamicEntityProto.ID("TruckT3Fluid");
            public static readonly DynamicEntityProto.ID TruckT3FluidH = new DynamicEntityProto.ID("TruckT3FluidH");
            public static readonly DynamicEntityProto.ID TruckT3Loose = new DynamicEntityProto.ID("TruckT3Loose");
            public static readonly DynamicEntityProto.ID TruckT3LooseH = new DynamicEntityProto.ID("TruckT3LooseH");
        }

        public static partial class World
        {
        }

        public static partial class Trains
        {
            public static readonly EntityProto.ID LocomotiveT1Diesel = new EntityProto.ID("LocomotiveT1Diesel");
            public static readonly EntityProto.ID WagonT1Unit = new EntityProto.ID("WagonT1Unit");
            public static readonly EntityProto.ID WagonT1Fluid = new EntityProto.ID("WagonT1Fluid");
            public static readonly EntityProto.ID WagonT1Loose = new EntityProto.ID("WagonT1Loose");

            /// <summary>The id of a locomotive's tank for a fuel.</summary>
            public static Proto.ID GetFuelTankId(EntityProto.ID locomotiveId, ProductProto.ID fuelId) => new Proto.ID(locomotiveId.Value + "_Tank_" + fuelId.Value);
        }

        public static partial class TrainTracks
        {
            public static readonly StaticEntityProto.ID TrainStationUnit = new StaticEntityProto.ID("TrainStationUnit");
            public static readonly StaticEntityProto.ID TrainStationFluid = new StaticEntityProto.ID("TrainStationFluid");
            public static readonly StaticEntityProto.ID TrainStationLoose = new StaticEntityProto.ID("TrainStationLoose");
        }

        public static partial class Rockets
        {
            /// <summary>The id of the transporter that carries the rocket to its launch pad.</summary>
            public static DynamicEntityProto.ID GetRocketTransporterId(DynamicEntityProto.ID rocketId) => new DynamicEntityProto.ID(rocketId.Value + "_Transporter");
        }

        /// <summary>A port shape's id is "IoPortShape_" and its name, as the counters' ids need (Counter_IoPortShape_Pipe).</summary>
        public static partial class IoPortShapes
        {
            public static readonly Proto.ID FlatConveyor = new Proto.ID("IoPortShape_FlatConveyor");
            public static readonly Proto.ID LooseMaterialConveyor = new Proto.ID("IoPortShape_LooseMaterialConveyor");
            public static readonly Proto.ID Pipe = new Proto.ID("IoPortShape_Pipe");
            public static readonly Proto.ID MoltenMetalChannel = new Proto.ID("IoPortShape_MoltenMetalChannel");
            public static readonly Proto.ID Shaft = new Proto.ID("IoPortShape_Shaft");
        }

        public static partial class Fleet
        {
            public static partial class Armor
            {
                public static readonly FleetEntityPartProto.ID ArmorT1 = new FleetEntityPartProto.ID("ArmorT1");
                public static readonly FleetEntityPartProto.ID ArmorT2 = new FleetEntityPartProto.ID("ArmorT2");
            }

            public static partial class Weapons
            {
                public static readonly FleetEntityPartProto.ID Gun1 = new FleetEntityPartProto.ID("Gun1");
                public static readonly FleetEntityPartProto.ID Gun1Rear = new FleetEntityPartProto.ID("Gun1Rear");
                public static readonly FleetEntityPartProto.ID Gun2 = new FleetEntityPartProto.ID("Gun2");
                public static readonly FleetEntityPartProto.ID Gun2Rear = new FleetEntityPartProto.ID("Gun2Rear");
                public static readonly FleetEntityPartProto.ID Gun3 = new FleetEntityPartProto.ID("Gun3");
                public static readonly FleetEntityPartProto.ID Gun3Rear = new FleetEntityPartProto.ID("Gun3Rear");
            }

            public static partial class Engines
            {
                public static readonly FleetEntityPartProto.ID EngineT1 = new FleetEntityPartProto.ID("EngineT1");
                public static readonly FleetEntityPartProto.ID EngineT2 = new FleetEntityPartProto.ID("EngineT2");
                public static readonly FleetEntityPartProto.ID EngineT3 = new FleetEntityPartProto.ID("EngineT3");
            }

            public static partial class Bridges
            {
                public static readonly FleetEntityPartProto.ID BridgeT1 = new FleetEntityPartProto.ID("BridgeT1");
                public static readonly FleetEntityPartProto.ID BridgeT2 = new FleetEntityPartProto.ID("BridgeT2");
                public static readonly FleetEntityPartProto.ID BridgeT3 = new FleetEntityPartProto.ID("BridgeT3");
            }

            public static partial class FuelTanks
            {
                public static readonly FleetEntityPartProto.ID FuelTankT1 = new FleetEntityPartProto.ID("FuelTankT1");
            }

            public static partial class Hulls
            {
                public static readonly FleetEntityHullProto.ID Patrol = new FleetEntityHullProto.ID("Patrol");
            }
        }
    }
}
