/*
 * Declares the id of each product, recipe, machine, building, research node and other proto that
 * Core uses, grouped by kind in nested static classes. Most ids are built from literal strings.
 * Some fields copy the base game's own ids from Mafi.Base.Ids instead, so reading them here gives
 * the base proto. Besides ids, the class holds two colours, a small VehicleId wrapper and the
 * names of mod settings. The static readonly fields are set when their class is initialized, and
 * the settings are const strings.
 */
using Mafi;
using Mafi.Core.Entities;
using Mafi.Core.Entities.Dynamic;
using Mafi.Core.Entities.Static;
using Mafi.Core.Factory.Machines;
using Mafi.Core.Factory.Recipes;
using Mafi.Core.Fleet;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;
using Mafi.Core.Research;

namespace COIExtended.Core
{
    /// <summary>
    /// The ids of everything Core registers, and of the few base-game protos its files read through
    /// this class (they point at the base game's own ids). The strings must match what the data
    /// classes register, or lookups will not find them.
    /// </summary>
    public static class Ids
    {
        /// <summary>
        /// Most product strings are Product_ followed by the field name, so a registered id is easy
        /// to find from its field. Two break the pattern: CargoShipsQueue and VirtualFuelGas carry
        /// Product_Virtual_ instead. CargoShipsQueue also has a different name after the prefix, so
        /// only the string, not the field name, tells what these two look up.
        /// </summary>
        public static class Products
        {
            public static readonly ProductProto.ID AlnicoIngot = new ProductProto.ID("Product_AlnicoIngot");
            /// <summary>
            /// Aluminum is the base game's own id copied in, not a new product. Electronics3,
            /// Electronics4, MechanicalParts, Steel and TitaniumAlloy below are copied the same
            /// way, so Core can name every product it uses through one class.
            /// </summary>
            public static readonly ProductProto.ID Aluminum = Mafi.Base.Ids.Products.Aluminum;
            public static readonly ProductProto.ID AluminumFoil = new ProductProto.ID("Product_AluminumFoil");
            /// <summary>
            /// Six catch products are declared: Anchovies, Cod, Mackerel, Sardines, Swordfish and
            /// Tuna. Among the recipe ids, Cod, Mackerel, Swordfish and Tuna each have a
            /// RawFishFrom recipe, while Anchovies and Sardines have CannedFishFrom recipes
            /// instead.
            /// </summary>
            public static readonly ProductProto.ID Anchovies = new ProductProto.ID("Product_Anchovies");
            public static readonly ProductProto.ID ArgonGas = new ProductProto.ID("Product_ArgonGas");
            public static readonly ProductProto.ID BatteryPackLithium = new ProductProto.ID("Product_BatteryPackLithium");
            /// <summary>
            /// The concentrated, lithium and spent brine products each have a treatment recipe id
            /// below. Each also has a dumping recipe id: ConcentratedBrineDumping,
            /// LithiumBrineDumping and SpentBrineDumping.
            /// </summary>
            public static readonly ProductProto.ID BrineConcentrated = new ProductProto.ID("Product_BrineConcentrated");
            public static readonly ProductProto.ID BrineLithium = new ProductProto.ID("Product_BrineLithium");
            public static readonly ProductProto.ID BrineSpent = new ProductProto.ID("Product_BrineSpent");
            /// <summary>
            /// The string here is Product_Virtual_CargoShip, not Product_CargoShipsQueue. Anything
            /// that registers or looks up this product must use that string, because the field name
            /// does not follow the usual pattern.
            /// </summary>
            public static readonly ProductProto.ID CargoShipsQueue = new ProductProto.ID("Product_Virtual_CargoShip");
            public static readonly ProductProto.ID CathodeHighNi = new ProductProto.ID("Product_CathodeHighNi");
            public static readonly ProductProto.ID CathodeNMC = new ProductProto.ID("Product_CathodeNMC");
            public static readonly ProductProto.ID CausticSoda = new ProductProto.ID("Product_CausticSoda");
            public static readonly ProductProto.ID CobaltPowder = new ProductProto.ID("Product_CobaltPowder");
            public static readonly ProductProto.ID Cod = new ProductProto.ID("Product_Cod");
            public static readonly ProductProto.ID CommsSatellite = new ProductProto.ID("Product_CommsSatellite");
            public static readonly ProductProto.ID DTFusionFuelRods = new ProductProto.ID("Product_DTFusionFuelRods");
            public static readonly ProductProto.ID DTFusionFuelRodsSpent = new ProductProto.ID("Product_DTFusionFuelRodsSpent");
            public static readonly ProductProto.ID DeuteriumGas = new ProductProto.ID("Product_DeuteriumGas");
            public static readonly ProductProto.ID Electronics3 = Mafi.Base.Ids.Products.Electronics3;
            public static readonly ProductProto.ID Electronics4 = Mafi.Base.Ids.Products.Electronics4;
            public static readonly ProductProto.ID EnrichedLi6 = new ProductProto.ID("Product_EnrichedLi6");
            public static readonly ProductProto.ID EnrichedLi7 = new ProductProto.ID("Product_EnrichedLi7");
            public static readonly ProductProto.ID ExhaustClean = new ProductProto.ID("Product_ExhaustClean");
            public static readonly ProductProto.ID FishOil = new ProductProto.ID("Product_FishOil");
            public static readonly ProductProto.ID FishScales = new ProductProto.ID("Product_FishScales");
            /// <summary>
            /// The empty can, the three filled cans and FoodCanPack are separate products. The
            /// recipe ids include a canning recipe for each filled kind, EmptyCanProduction ids for
            /// the empty can, and FoodCanPackT1 to T3 for the pack.
            /// </summary>
            public static readonly ProductProto.ID FoodCanEmpty = new ProductProto.ID("Product_FoodCanEmpty");
            public static readonly ProductProto.ID FoodCanFish = new ProductProto.ID("Product_FoodCanFish");
            public static readonly ProductProto.ID FoodCanFruit = new ProductProto.ID("Product_FoodCanFruit");
            public static readonly ProductProto.ID FoodCanPack = new ProductProto.ID("Product_FoodCanPack");
            public static readonly ProductProto.ID FoodCanVegetables = new ProductProto.ID("Product_FoodCanVegetables");
            public static readonly ProductProto.ID HeavyWater = new ProductProto.ID("Product_HeavyWater");
            /// <summary>
            /// HeliumCooled and HeliumGas are two products. The recipe ids include HeliumCooling as
            /// well as separation, distillation and two venting ids for helium.
            /// </summary>
            public static readonly ProductProto.ID HeliumCooled = new ProductProto.ID("Product_HeliumCooled");
            public static readonly ProductProto.ID HeliumGas = new ProductProto.ID("Product_HeliumGas");
            public static readonly ProductProto.ID HydrogenChloride = new ProductProto.ID("Product_HydrogenChloride");
            public static readonly ProductProto.ID LabEquipment5 = new ProductProto.ID("Product_LabEquipment5");
            public static readonly ProductProto.ID LithiumCarbonate = new ProductProto.ID("Product_LithiumCarbonate");
            public static readonly ProductProto.ID LithiumChloride = new ProductProto.ID("Product_LithiumChloride");
            public static readonly ProductProto.ID LithiumEluate = new ProductProto.ID("Product_LithiumEluate");
            public static readonly ProductProto.ID Mackerel = new ProductProto.ID("Product_Mackerel");
            public static readonly ProductProto.ID ManganeseFlakes = new ProductProto.ID("Product_ManganeseFlakes");
            public static readonly ProductProto.ID MechanicalParts = Mafi.Base.Ids.Products.MechanicalParts;
            /// <summary>
            /// MechanicalPartsT2 is a new Core id, while MechanicalParts just above is copied from
            /// the base game. Two recipe ids, MechanicalPartsT2Assembly4 and
            /// MechanicalPartsT2Assembly5, carry its name.
            /// </summary>
            public static readonly ProductProto.ID MechanicalPartsT2 = new ProductProto.ID("Product_MechanicalPartsT2");
            public static readonly ProductProto.ID MnSteelIngot = new ProductProto.ID("Product_MnSteelIngot");
            public static readonly ProductProto.ID NMCPrecursorMix = new ProductProto.ID("Product_NMCPrecursorMix");
            /// <summary>
            /// Ore, crushed ore and powder are three separate products. NickelOreCrushing and
            /// NickelOreCrushingPowder are the recipe ids named after the two steps.
            /// </summary>
            public static readonly ProductProto.ID NickelOre = new ProductProto.ID("Product_NickelOre");
            public static readonly ProductProto.ID NickelOreCrushed = new ProductProto.ID("Product_NickelOreCrushed");
            public static readonly ProductProto.ID NickelOrePowder = new ProductProto.ID("Product_NickelOrePowder");
            public static readonly ProductProto.ID RawFish = new ProductProto.ID("Product_RawFish");
            public static readonly ProductProto.ID RelaySatellite = new ProductProto.ID("Product_RelaySatellite");
            public static readonly ProductProto.ID SaltMixImpure = new ProductProto.ID("Product_SaltMixImpure");
            public static readonly ProductProto.ID Sardines = new ProductProto.ID("Product_Sardines");
            public static readonly ProductProto.ID SatelliteThruster = new ProductProto.ID("Product_SatelliteThruster");
            public static readonly ProductProto.ID SiliconWaferBroken = new ProductProto.ID("Product_SiliconWaferBroken");
            public static readonly ProductProto.ID SodaAsh = new ProductProto.ID("Product_SodaAsh");
            public static readonly ProductProto.ID SolarSatellite = new ProductProto.ID("Product_SolarSatellite");
            /// <summary>
            /// SolarSatellite and SolarSatelliteHighNi are separate products with separate assembly
            /// recipe ids. CathodeHighNi above has its own coating recipe id, HighNiCathodeCoating.
            /// </summary>
            public static readonly ProductProto.ID SolarSatelliteHighNi = new ProductProto.ID("Product_SolarSatelliteHighNi");
            public static readonly ProductProto.ID Steel = Mafi.Base.Ids.Products.Steel;
            public static readonly ProductProto.ID SupercomputerSatellite = new ProductProto.ID("Product_SupercomputerSatellite");
            public static readonly ProductProto.ID Swordfish = new ProductProto.ID("Product_Swordfish");
            public static readonly ProductProto.ID SynfuelGas = new ProductProto.ID("Product_SynfuelGas");
            public static readonly ProductProto.ID SynfuelLiquid = new ProductProto.ID("Product_SynfuelLiquid");
            public static readonly ProductProto.ID TitaniumAlloy = Mafi.Base.Ids.Products.TitaniumAlloy;
            /// <summary>
            /// Deuterium gas, tritium gas and heavy water are declared as products.
            /// DeuteriumExtraction, DeuteriumVenting and HeavyWaterFractionation are the recipe ids
            /// that carry their names.
            /// </summary>
            public static readonly ProductProto.ID TritiumGas = new ProductProto.ID("Product_TritiumGas");
            public static readonly ProductProto.ID Tuna = new ProductProto.ID("Product_Tuna");
            /// <summary>
            /// Like CargoShipsQueue, this string carries Product_Virtual_ rather than Product_. The
            /// field name puts Virtual first, while the string puts it after Product_, so a search
            /// for the registration must use the string.
            /// </summary>
            public static readonly ProductProto.ID VirtualFuelGas = new ProductProto.ID("Product_Virtual_FuelGas");
        }

        /// <summary>
        /// Recipe strings repeat the field name exactly, with no prefix, unlike the product and
        /// research node ids. Many recipes come in families that differ only by a suffix such as
        /// T2, Lg, Sm or Sp, or by a tier and metal. Each member of a family is a separate id.
        /// </summary>
        public static class Recipes
        {
            public static readonly RecipeProto.ID AlnicoAlloying = new RecipeProto.ID("AlnicoAlloying");
            public static readonly RecipeProto.ID AluminumFoilRolling = new RecipeProto.ID("AluminumFoilRolling");
            public static readonly RecipeProto.ID AntibioticsFromFishOil = new RecipeProto.ID("AntibioticsFromFishOil");
            public static readonly RecipeProto.ID ArgonAirSeparation = new RecipeProto.ID("ArgonAirSeparation");
            public static readonly RecipeProto.ID ArgonDistillation = new RecipeProto.ID("ArgonDistillation");
            /// <summary>
            /// The Lg and Sm venting ids come in pairs for argon, clean exhaust and helium. Each
            /// pair is two separate recipe ids, not one id used twice.
            /// </summary>
            public static readonly RecipeProto.ID ArgonVentingLg = new RecipeProto.ID("ArgonVentingLg");
            public static readonly RecipeProto.ID ArgonVentingSm = new RecipeProto.ID("ArgonVentingSm");
            public static readonly RecipeProto.ID BatteryPackAssemblyLiIon = new RecipeProto.ID("BatteryPackAssemblyLiIon");
            public static readonly RecipeProto.ID BrineConcentratedTreatment = new RecipeProto.ID("BrineConcentratedTreatment");
            public static readonly RecipeProto.ID BrineIntensification = new RecipeProto.ID("BrineIntensification");
            public static readonly RecipeProto.ID BrineLithiumTreatment = new RecipeProto.ID("BrineLithiumTreatment");
            public static readonly RecipeProto.ID BrineSpentTreatment = new RecipeProto.ID("BrineSpentTreatment");
            public static readonly RecipeProto.ID CannedFishFromAnchovies = new RecipeProto.ID("CannedFishFromAnchovies");
            public static readonly RecipeProto.ID CannedFishFromRawFish = new RecipeProto.ID("CannedFishFromRawFish");
            public static readonly RecipeProto.ID CannedFishFromSardines = new RecipeProto.ID("CannedFishFromSardines");
            public static readonly RecipeProto.ID CannedFruitProduction = new RecipeProto.ID("CannedFruitProduction");
            public static readonly RecipeProto.ID CannedVegetablesProduction = new RecipeProto.ID("CannedVegetablesProduction");
            public static readonly RecipeProto.ID CargoShipAssembly = new RecipeProto.ID("CargoShipAssembly");
            public static readonly RecipeProto.ID ChlorAlkaliRegeneration = new RecipeProto.ID("ChlorAlkaliRegeneration");
            public static readonly RecipeProto.ID CleanExhaustVentingLg = new RecipeProto.ID("CleanExhaustVentingLg");
            public static readonly RecipeProto.ID CleanExhaustVentingSm = new RecipeProto.ID("CleanExhaustVentingSm");
            public static readonly RecipeProto.ID CoarseNMCBlending = new RecipeProto.ID("CoarseNMCBlending");
            public static readonly RecipeProto.ID CommsSatelliteAssembly = new RecipeProto.ID("CommsSatelliteAssembly");
            public static readonly RecipeProto.ID ConcentratedBrineDumping = new RecipeProto.ID("ConcentratedBrineDumping");
            public static readonly RecipeProto.ID DTFuelAssembly = new RecipeProto.ID("DTFuelAssembly");
            public static readonly RecipeProto.ID DTRodReprocessing = new RecipeProto.ID("DTRodReprocessing");
            public static readonly RecipeProto.ID DeuteriumExtraction = new RecipeProto.ID("DeuteriumExtraction");
            public static readonly RecipeProto.ID DeuteriumVenting = new RecipeProto.ID("DeuteriumVenting");
            /// <summary>
            /// Suffixes stack in one order, tier first and then Sp, as in DieselReformingT2Sp,
            /// NaphthaReformingToGasT2Sp and SourWaterStrippingT2Sp. HydrogenReformingSp has Sp
            /// with no tier.
            /// </summary>
            public static readonly RecipeProto.ID DieselReformingT2 = new RecipeProto.ID("DieselReformingT2");
            public static readonly RecipeProto.ID DieselReformingT2Sp = new RecipeProto.ID("DieselReformingT2Sp");
            public static readonly RecipeProto.ID ElectrodialysisPurification = new RecipeProto.ID("ElectrodialysisPurification");
            /// <summary>
            /// There is one empty-can recipe per tier and metal, and not every tier has every
            /// metal. T1 and T2 have iron only, T3 and T4 add steel, and T5 adds aluminum beside
            /// iron and steel, nine ids in all.
            /// </summary>
            public static readonly RecipeProto.ID EmptyCanProductionT1Iron = new RecipeProto.ID("EmptyCanProductionT1Iron");
            public static readonly RecipeProto.ID EmptyCanProductionT2Iron = new RecipeProto.ID("EmptyCanProductionT2Iron");
            public static readonly RecipeProto.ID EmptyCanProductionT3Iron = new RecipeProto.ID("EmptyCanProductionT3Iron");
            public static readonly RecipeProto.ID EmptyCanProductionT3Steel = new RecipeProto.ID("EmptyCanProductionT3Steel");
            public static readonly RecipeProto.ID EmptyCanProductionT4Iron = new RecipeProto.ID("EmptyCanProductionT4Iron");
            public static readonly RecipeProto.ID EmptyCanProductionT4Steel = new RecipeProto.ID("EmptyCanProductionT4Steel");
            public static readonly RecipeProto.ID EmptyCanProductionT5Aluminum = new RecipeProto.ID("EmptyCanProductionT5Aluminum");
            public static readonly RecipeProto.ID EmptyCanProductionT5Iron = new RecipeProto.ID("EmptyCanProductionT5Iron");
            public static readonly RecipeProto.ID EmptyCanProductionT5Steel = new RecipeProto.ID("EmptyCanProductionT5Steel");
            /// <summary>
            /// Fertilizer recipes come in a base form and a T2 form for both dirt scales and fish
            /// scales, four ids. ImpureSaltFertilizer is a fifth fertilizer id with no T2 form.
            /// </summary>
            public static readonly RecipeProto.ID FertilizerFromDirtScales = new RecipeProto.ID("FertilizerFromDirtScales");
            public static readonly RecipeProto.ID FertilizerFromDirtScalesT2 = new RecipeProto.ID("FertilizerFromDirtScalesT2");
            public static readonly RecipeProto.ID FertilizerFromFishScales = new RecipeProto.ID("FertilizerFromFishScales");
            public static readonly RecipeProto.ID FertilizerFromFishScalesT2 = new RecipeProto.ID("FertilizerFromFishScalesT2");
            /// <summary>
            /// There are three pack recipes, one per tier from T1 to T3, but a single FoodCanPack
            /// product.
            /// </summary>
            public static readonly RecipeProto.ID FoodCanPackT1 = new RecipeProto.ID("FoodCanPackT1");
            public static readonly RecipeProto.ID FoodCanPackT2 = new RecipeProto.ID("FoodCanPackT2");
            public static readonly RecipeProto.ID FoodCanPackT3 = new RecipeProto.ID("FoodCanPackT3");
            public static readonly RecipeProto.ID FractionalDistillationII = new RecipeProto.ID("FractionalDistillationII");
            public static readonly RecipeProto.ID FuelGasReformingT2 = new RecipeProto.ID("FuelGasReformingT2");
            /// <summary>
            /// There is one HPSteamGeneration recipe per fuel, eight in all: ethanol, fuel gas,
            /// three oils, naphtha and two Super variants.
            /// </summary>
            public static readonly RecipeProto.ID HPSteamGenerationEthanol = new RecipeProto.ID("HPSteamGenerationEthanol");
            public static readonly RecipeProto.ID HPSteamGenerationFuelGas = new RecipeProto.ID("HPSteamGenerationFuelGas");
            public static readonly RecipeProto.ID HPSteamGenerationHeavyOil = new RecipeProto.ID("HPSteamGenerationHeavyOil");
            public static readonly RecipeProto.ID HPSteamGenerationLightOil = new RecipeProto.ID("HPSteamGenerationLightOil");
            public static readonly RecipeProto.ID HPSteamGenerationMediumOil = new RecipeProto.ID("HPSteamGenerationMediumOil");
            public static readonly RecipeProto.ID HPSteamGenerationNaphtha = new RecipeProto.ID("HPSteamGenerationNaphtha");
            public static readonly RecipeProto.ID HPSteamGenerationSynfluidSuper = new RecipeProto.ID("HPSteamGenerationSynfluidSuper");
            public static readonly RecipeProto.ID HPSteamGenerationSyngasSuper = new RecipeProto.ID("HPSteamGenerationSyngasSuper");
            /// <summary>
            /// Cracking ids come both with and without T2, for example HeavyOilToMediumCracking and
            /// HeavyOilToMediumCrackingT2, and MediumOilToLightCracking likewise. The two forms are
            /// distinct ids.
            /// </summary>
            public static readonly RecipeProto.ID HeavyOilCrackingT2 = new RecipeProto.ID("HeavyOilCrackingT2");
            public static readonly RecipeProto.ID HeavyOilCrackingToNaphthaT2 = new RecipeProto.ID("HeavyOilCrackingToNaphthaT2");
            public static readonly RecipeProto.ID HeavyOilToMediumCracking = new RecipeProto.ID("HeavyOilToMediumCracking");
            public static readonly RecipeProto.ID HeavyOilToMediumCrackingT2 = new RecipeProto.ID("HeavyOilToMediumCrackingT2");
            public static readonly RecipeProto.ID HeavyWaterFractionation = new RecipeProto.ID("HeavyWaterFractionation");
            public static readonly RecipeProto.ID HeliumAirSeparation = new RecipeProto.ID("HeliumAirSeparation");
            public static readonly RecipeProto.ID HeliumCooling = new RecipeProto.ID("HeliumCooling");
            public static readonly RecipeProto.ID HeliumDistillation = new RecipeProto.ID("HeliumDistillation");
            public static readonly RecipeProto.ID HeliumVentingLg = new RecipeProto.ID("HeliumVentingLg");
            public static readonly RecipeProto.ID HeliumVentingSm = new RecipeProto.ID("HeliumVentingSm");
            public static readonly RecipeProto.ID HighNiCathodeCoating = new RecipeProto.ID("HighNiCathodeCoating");
            public static readonly RecipeProto.ID HydrogenChlorideScrubbing = new RecipeProto.ID("HydrogenChlorideScrubbing");
            public static readonly RecipeProto.ID HydrogenChlorideSynthesis = new RecipeProto.ID("HydrogenChlorideSynthesis");
            public static readonly RecipeProto.ID HydrogenChlorideVenting = new RecipeProto.ID("HydrogenChlorideVenting");
            public static readonly RecipeProto.ID HydrogenReformingSp = new RecipeProto.ID("HydrogenReformingSp");
            public static readonly RecipeProto.ID ImpureSaltElectrolysis = new RecipeProto.ID("ImpureSaltElectrolysis");
            public static readonly RecipeProto.ID ImpureSaltFertilizer = new RecipeProto.ID("ImpureSaltFertilizer");
            public static readonly RecipeProto.ID IncineratingWastePressedSyngas = new RecipeProto.ID("IncineratingWastePressedSyngas");
            public static readonly RecipeProto.ID IncineratingWasteSyngas = new RecipeProto.ID("IncineratingWasteSyngas");
            public static readonly RecipeProto.ID LabEquipment5Assembly = new RecipeProto.ID("LabEquipment5Assembly");
            /// <summary>
            /// There are five ladle smelting ids, one per input: aluminum scrap, broken glass,
            /// copper scrap, gold and iron scrap.
            /// </summary>
            public static readonly RecipeProto.ID LadleSmeltingAluminumScrap = new RecipeProto.ID("LadleSmeltingAluminumScrap");
            public static readonly RecipeProto.ID LadleSmeltingBrokenGlass = new RecipeProto.ID("LadleSmeltingBrokenGlass");
            public static readonly RecipeProto.ID LadleSmeltingCopperScrap = new RecipeProto.ID("LadleSmeltingCopperScrap");
            public static readonly RecipeProto.ID LadleSmeltingGold = new RecipeProto.ID("LadleSmeltingGold");
            public static readonly RecipeProto.ID LadleSmeltingIronScrap = new RecipeProto.ID("LadleSmeltingIronScrap");
            public static readonly RecipeProto.ID LithiumBrineDumping = new RecipeProto.ID("LithiumBrineDumping");
            public static readonly RecipeProto.ID LithiumCarbonatePrecipitation = new RecipeProto.ID("LithiumCarbonatePrecipitation");
            public static readonly RecipeProto.ID LithiumEluateProduction = new RecipeProto.ID("LithiumEluateProduction");
            public static readonly RecipeProto.ID LithiumFocusedEvaporation = new RecipeProto.ID("LithiumFocusedEvaporation");
            public static readonly RecipeProto.ID LithiumIsotopeEnrichment = new RecipeProto.ID("LithiumIsotopeEnrichment");
            /// <summary>
            /// Three colours of T4 maintenance each have a production id and a Recycling id, six
            /// ids in all.
            /// </summary>
            public static readonly RecipeProto.ID MaintenanceT4Red = new RecipeProto.ID("MaintenanceT4Red");
            public static readonly RecipeProto.ID MaintenanceT4RedRecycling = new RecipeProto.ID("MaintenanceT4RedRecycling");
            public static readonly RecipeProto.ID MaintenanceT4White = new RecipeProto.ID("MaintenanceT4White");
            public static readonly RecipeProto.ID MaintenanceT4WhiteRecycling = new RecipeProto.ID("MaintenanceT4WhiteRecycling");
            public static readonly RecipeProto.ID MaintenanceT4Yellow = new RecipeProto.ID("MaintenanceT4Yellow");
            public static readonly RecipeProto.ID MaintenanceT4YellowRecycling = new RecipeProto.ID("MaintenanceT4YellowRecycling");
            public static readonly RecipeProto.ID MechanicalPartsT2Assembly4 = new RecipeProto.ID("MechanicalPartsT2Assembly4");
            public static readonly RecipeProto.ID MechanicalPartsT2Assembly5 = new RecipeProto.ID("MechanicalPartsT2Assembly5");
            public static readonly RecipeProto.ID MediumOilToLightCracking = new RecipeProto.ID("MediumOilToLightCracking");
            public static readonly RecipeProto.ID MediumOilToLightCrackingT2 = new RecipeProto.ID("MediumOilToLightCrackingT2");
            public static readonly RecipeProto.ID MicrochipFinalStageDoped = new RecipeProto.ID("MicrochipFinalStageDoped");
            public static readonly RecipeProto.ID MicrochipFinalStageRecycling = new RecipeProto.ID("MicrochipFinalStageRecycling");
            public static readonly RecipeProto.ID MnSteelAlloying = new RecipeProto.ID("MnSteelAlloying");
            public static readonly RecipeProto.ID NMCBlending = new RecipeProto.ID("NMCBlending");
            public static readonly RecipeProto.ID NMCCathodeCoating = new RecipeProto.ID("NMCCathodeCoating");
            public static readonly RecipeProto.ID NaphthaReformingT2 = new RecipeProto.ID("NaphthaReformingT2");
            public static readonly RecipeProto.ID NaphthaReformingToGasT2 = new RecipeProto.ID("NaphthaReformingToGasT2");
            public static readonly RecipeProto.ID NaphthaReformingToGasT2Sp = new RecipeProto.ID("NaphthaReformingToGasT2Sp");
            public static readonly RecipeProto.ID NickelOreCrushing = new RecipeProto.ID("NickelOreCrushing");
            public static readonly RecipeProto.ID NickelOreCrushingPowder = new RecipeProto.ID("NickelOreCrushingPowder");
            /// <summary>
            /// There are four RawFishFrom ids, one each for cod, mackerel, swordfish and tuna.
            /// CannedFishFromRawFish takes the raw fish product, while anchovies and sardines have
            /// their own canning ids.
            /// </summary>
            public static readonly RecipeProto.ID RawFishFromCod = new RecipeProto.ID("RawFishFromCod");
            public static readonly RecipeProto.ID RawFishFromMackerel = new RecipeProto.ID("RawFishFromMackerel");
            public static readonly RecipeProto.ID RawFishFromSwordfish = new RecipeProto.ID("RawFishFromSwordfish");
            public static readonly RecipeProto.ID RawFishFromTuna = new RecipeProto.ID("RawFishFromTuna");
            public static readonly RecipeProto.ID RelaySatelliteAssembly = new RecipeProto.ID("RelaySatelliteAssembly");
            public static readonly RecipeProto.ID SatelliteThrusterAssembly = new RecipeProto.ID("SatelliteThrusterAssembly");
            public static readonly RecipeProto.ID ShreddingFishScales = new RecipeProto.ID("ShreddingFishScales");
            public static readonly RecipeProto.ID SiliconWaferRecycling = new RecipeProto.ID("SiliconWaferRecycling");
            public static readonly RecipeProto.ID SiliconWaferRecyclingDoped = new RecipeProto.ID("SiliconWaferRecyclingDoped");
            public static readonly RecipeProto.ID SodaAshProduction = new RecipeProto.ID("SodaAshProduction");
            public static readonly RecipeProto.ID SolarPanelMonoAssemblySi = new RecipeProto.ID("SolarPanelMonoAssemblySi");
            public static readonly RecipeProto.ID SolarSatelliteAssembly = new RecipeProto.ID("SolarSatelliteAssembly");
            public static readonly RecipeProto.ID SolarSatelliteHighNiAssembly = new RecipeProto.ID("SolarSatelliteHighNiAssembly");
            public static readonly RecipeProto.ID SolidBurnerFishScales = new RecipeProto.ID("SolidBurnerFishScales");
            public static readonly RecipeProto.ID SourWaterStrippingT2 = new RecipeProto.ID("SourWaterStrippingT2");
            public static readonly RecipeProto.ID SourWaterStrippingT2Sp = new RecipeProto.ID("SourWaterStrippingT2Sp");
            public static readonly RecipeProto.ID SpentBrineDumping = new RecipeProto.ID("SpentBrineDumping");
            /// <summary>
            /// The order is mostly alphabetical but not strictly so, as
            /// SupercomputerSatelliteAssembly after the Synfuel ids shows. Declaration order has no
            /// effect on these fields, since each is an independent static readonly value.
            /// </summary>
            public static readonly RecipeProto.ID SynfuelGasRefining = new RecipeProto.ID("SynfuelGasRefining");
            public static readonly RecipeProto.ID SynfuelLiquidRefining = new RecipeProto.ID("SynfuelLiquidRefining");
            public static readonly RecipeProto.ID SupercomputerSatelliteAssembly = new RecipeProto.ID("SupercomputerSatelliteAssembly");
            public static readonly RecipeProto.ID WasteDisposalFishOil = new RecipeProto.ID("WasteDisposalFishOil");
            public static readonly RecipeProto.ID WaterTreatmentAlkaline = new RecipeProto.ID("WaterTreatmentAlkaline");
        }

        /// <summary>
        /// Machine strings are the field name with no prefix. The fourteen ids here match the
        /// fourteen entries of Costs.Machines name for name. MaintenanceDepotT4, though a
        /// MachineProto.ID, is kept under Buildings in both classes.
        /// </summary>
        public static class Machines
        {
            public static readonly MachineProto.ID Cannery = new MachineProto.ID("Cannery");
            public static readonly MachineProto.ID CargoShipDrydock = new MachineProto.ID("CargoShipDrydock");
            public static readonly MachineProto.ID DistillationT2 = new MachineProto.ID("DistillationT2");
            public static readonly MachineProto.ID ElectrodeCoater = new MachineProto.ID("ElectrodeCoater");
            public static readonly MachineProto.ID ElectrodeSeparator = new MachineProto.ID("ElectrodeSeparator");
            public static readonly MachineProto.ID FrackingWell = new MachineProto.ID("FrackingWell");
            public static readonly MachineProto.ID HighPressureBoiler = new MachineProto.ID("HighPressureBoiler");
            public static readonly MachineProto.ID HydroCrackerT2 = new MachineProto.ID("HydroCrackerT2");
            public static readonly MachineProto.ID LadleFurnace = new MachineProto.ID("LadleFurnace");
            public static readonly MachineProto.ID MultistageTurbine = new MachineProto.ID("MultistageTurbine");
            public static readonly MachineProto.ID PowerGeneratorT3 = new MachineProto.ID("PowerGeneratorT3");
            public static readonly MachineProto.ID SatelliteAssembler = new MachineProto.ID("SatelliteAssembler");
            public static readonly MachineProto.ID SynfuelGenerator = new MachineProto.ID("SynfuelGenerator");
            public static readonly MachineProto.ID SynfuelRefinery = new MachineProto.ID("SynfuelRefinery");
        }

        /// <summary>
        /// Building names here do not always match Costs.Buildings. The docks are FishingDockT2 and
        /// FishingDockT3 here but FishingDock2 and FishingDock3 there. Likewise, three cargo depot
        /// module ids and three fuel station ids stand beside single CargoDepotModuleT4 and
        /// FuelStationT4 cost entries.
        /// </summary>
        public static class Buildings
        {
            public static readonly StaticEntityProto.ID CargoDepotModuleFluidT4 = new StaticEntityProto.ID("CargoDepotModuleFluidT4");
            public static readonly StaticEntityProto.ID CargoDepotModuleLooseT4 = new StaticEntityProto.ID("CargoDepotModuleLooseT4");
            public static readonly StaticEntityProto.ID CargoDepotModuleUnitT4 = new StaticEntityProto.ID("CargoDepotModuleUnitT4");
            public static readonly StaticEntityProto.ID CargoDepotT5 = new StaticEntityProto.ID("CargoDepotT5");
            public static readonly StaticEntityProto.ID CargoDepotT6 = new StaticEntityProto.ID("CargoDepotT6");
            public static readonly StaticEntityProto.ID FishingDock = new StaticEntityProto.ID("FishingDock");
            public static readonly StaticEntityProto.ID FishingDockT2 = new StaticEntityProto.ID("FishingDockT2");
            public static readonly StaticEntityProto.ID FishingDockT3 = new StaticEntityProto.ID("FishingDockT3");
            public static readonly StaticEntityProto.ID FuelStationHydrogenT4 = new StaticEntityProto.ID("FuelStationHydrogenT4");
            public static readonly StaticEntityProto.ID FuelStationSynfuelT4 = new StaticEntityProto.ID("FuelStationSynfuelT4");
            public static readonly StaticEntityProto.ID FuelStationT4 = new StaticEntityProto.ID("FuelStationT4");
            public static readonly StaticEntityProto.ID FusionReactor = new StaticEntityProto.ID("FusionReactor");
            /// <summary>
            /// This id is a MachineProto.ID rather than a StaticEntityProto.ID, so it can be passed
            /// where a machine id is required, even though it sits among the buildings.
            /// </summary>
            public static readonly MachineProto.ID MaintenanceDepotT4 = new MachineProto.ID("MaintenanceDepotT4");
            public static readonly StaticEntityProto.ID ResearchLab6 = new StaticEntityProto.ID("ResearchLab6");
            public static readonly StaticEntityProto.ID SatelliteControlCenter = new StaticEntityProto.ID("SatelliteControlCenter");
            public static readonly StaticEntityProto.ID SatelliteReceiver = new StaticEntityProto.ID("SatelliteReceiver");
            public static readonly StaticEntityProto.ID SolarPanelT3 = new StaticEntityProto.ID("SolarPanelT3");
            public static readonly StaticEntityProto.ID ShipyardAdvanced = new StaticEntityProto.ID("ShipyardAdvanced");
        }

        /// <summary>
        /// Five shapes, Corner, Cross, Ending, Straight1 and Tee, each come in Fresh, Red and
        /// Washed, fifteen ids in all. Costs declares a single Barrier1 entry.
        /// </summary>
        public static class Barriers
        {
            public static readonly StaticEntityProto.ID BarrierCornerFresh = new StaticEntityProto.ID("BarrierCornerFresh");
            public static readonly StaticEntityProto.ID BarrierCornerRed = new StaticEntityProto.ID("BarrierCornerRed");
            public static readonly StaticEntityProto.ID BarrierCornerWashed = new StaticEntityProto.ID("BarrierCornerWashed");
            public static readonly StaticEntityProto.ID BarrierCrossFresh = new StaticEntityProto.ID("BarrierCrossFresh");
            public static readonly StaticEntityProto.ID BarrierCrossRed = new StaticEntityProto.ID("BarrierCrossRed");
            public static readonly StaticEntityProto.ID BarrierCrossWashed = new StaticEntityProto.ID("BarrierCrossWashed");
            public static readonly StaticEntityProto.ID BarrierEndingFresh = new StaticEntityProto.ID("BarrierEndingFresh");
            public static readonly StaticEntityProto.ID BarrierEndingRed = new StaticEntityProto.ID("BarrierEndingRed");
            public static readonly StaticEntityProto.ID BarrierEndingWashed = new StaticEntityProto.ID("BarrierEndingWashed");
            public static readonly StaticEntityProto.ID BarrierStraight1Fresh = new StaticEntityProto.ID("BarrierStraight1Fresh");
            public static readonly StaticEntityProto.ID BarrierStraight1Red = new StaticEntityProto.ID("BarrierStraight1Red");
            public static readonly StaticEntityProto.ID BarrierStraight1Washed = new StaticEntityProto.ID("BarrierStraight1Washed");
            public static readonly StaticEntityProto.ID BarrierTeeFresh = new StaticEntityProto.ID("BarrierTeeFresh");
            public static readonly StaticEntityProto.ID BarrierTeeRed = new StaticEntityProto.ID("BarrierTeeRed");
            public static readonly StaticEntityProto.ID BarrierTeeWashed = new StaticEntityProto.ID("BarrierTeeWashed");
        }

        public static class RetainingWalls
        {
            /// <summary>
            /// There are five ramp variants and one straight piece here, while Costs declares a
            /// single RetainingWall entry.
            /// </summary>
            public static readonly StaticEntityProto.ID RetainingWallRamp2 = new StaticEntityProto.ID("RetainingWallRamp2");
            public static readonly StaticEntityProto.ID RetainingWallRamp2Shallow = new StaticEntityProto.ID("RetainingWallRamp2Shallow");
            public static readonly StaticEntityProto.ID RetainingWallRamp2ShallowOffset = new StaticEntityProto.ID("RetainingWallRamp2ShallowOffset");
            public static readonly StaticEntityProto.ID RetainingWallRamp4 = new StaticEntityProto.ID("RetainingWallRamp4");
            public static readonly StaticEntityProto.ID RetainingWallRamp4Up = new StaticEntityProto.ID("RetainingWallRamp4Up");
            public static readonly StaticEntityProto.ID RetainingWallStraight2 = new StaticEntityProto.ID("RetainingWallStraight2");
        }

        public static class Decorations
        {
            public static readonly StaticEntityProto.ID SettlementBlank = new StaticEntityProto.ID("SettlementBlank");
        }

        /// <summary>
        /// These three ids have cost entries of the same names in Costs.Transports.
        /// </summary>
        public static class Transports
        {
            public static readonly StaticEntityProto.ID FlatConveyorT4 = new StaticEntityProto.ID("FlatConveyorT4");
            public static readonly StaticEntityProto.ID LooseMaterialConveyorT4 = new StaticEntityProto.ID("LooseMaterialConveyorT4");
            public static readonly StaticEntityProto.ID MoltenMetalChannelT2 = new StaticEntityProto.ID("MoltenMetalChannelT2");
        }

        /// <summary>
        /// TrainStationFuelSynfuel, LocomotiveT1SynfuelLiquid and CargoRocketT3 each sit alone in
        /// their own class. The locomotive and the rocket are dynamic entity ids, and the station
        /// is a static one.
        /// </summary>
        public static class TrainTracks
        {
            public static readonly StaticEntityProto.ID TrainStationFuelSynfuel = new StaticEntityProto.ID("TrainStationFuelSynfuel");
        }

        public static class Trains
        {
            public static readonly DynamicEntityProto.ID LocomotiveT1SynfuelLiquid = new DynamicEntityProto.ID("LocomotiveT1SynfuelLiquid");
        }

        public static class Rockets
        {
            public static readonly DynamicEntityProto.ID CargoRocketT3 = new DynamicEntityProto.ID("CargoRocketT3");
        }

        /// <summary>Research node ids carry a "Research_" prefix, so that a node named after what it unlocks does not clash with it.</summary>
        public static class Research
        {
            public static readonly ResearchNodeProto.ID AlloyRefinementT1 = new ResearchNodeProto.ID("Research_AlloyRefinementT1");
            public static readonly ResearchNodeProto.ID BatteryChemistry = new ResearchNodeProto.ID("Research_BatteryChemistry");
            public static readonly ResearchNodeProto.ID CarbonateChemistry = new ResearchNodeProto.ID("Research_CarbonateChemistry");
            public static readonly ResearchNodeProto.ID CargoDepot5 = new ResearchNodeProto.ID("Research_CargoDepot5");
            public static readonly ResearchNodeProto.ID CargoShipDrydock = new ResearchNodeProto.ID("Research_CargoShipDrydock");
            public static readonly ResearchNodeProto.ID ConveyorBeltsT4 = new ResearchNodeProto.ID("Research_ConveyorBeltsT4");
            public static readonly ResearchNodeProto.ID Engine4 = new ResearchNodeProto.ID("Research_Engine4");
            public static readonly ResearchNodeProto.ID Engine5 = new ResearchNodeProto.ID("Research_Engine5");
            /// <summary>
            /// Node names need not match the ids of what they are named after: FishingDock2 and
            /// FishingDock3 here differ from the building ids FishingDockT2 and FishingDockT3.
            /// </summary>
            public static readonly ResearchNodeProto.ID FishingDock = new ResearchNodeProto.ID("Research_FishingDock");
            public static readonly ResearchNodeProto.ID FishingDock2 = new ResearchNodeProto.ID("Research_FishingDock2");
            public static readonly ResearchNodeProto.ID FishingDock3 = new ResearchNodeProto.ID("Research_FishingDock3");
            public static readonly ResearchNodeProto.ID FuelStationsT4 = new ResearchNodeProto.ID("Research_FuelStationsT4");
            public static readonly ResearchNodeProto.ID FusionIgnition = new ResearchNodeProto.ID("Research_FusionIgnition");
            public static readonly ResearchNodeProto.ID HighPressureBoiler = new ResearchNodeProto.ID("Research_HighPressureBoiler");
            public static readonly ResearchNodeProto.ID HydraulicFracturing = new ResearchNodeProto.ID("Research_HydraulicFracturing");
            public static readonly ResearchNodeProto.ID HydrocrackingOil = new ResearchNodeProto.ID("Research_HydrocrackingOil");
            public static readonly ResearchNodeProto.ID IonExtraction = new ResearchNodeProto.ID("Research_IonExtraction");
            public static readonly ResearchNodeProto.ID IsotopeEnrichment = new ResearchNodeProto.ID("Research_IsotopeEnrichment");
            public static readonly ResearchNodeProto.ID LadleFurnaceScrapRecycling = new ResearchNodeProto.ID("Research_LadleFurnaceScrapRecycling");
            public static readonly ResearchNodeProto.ID LargeVehicles = new ResearchNodeProto.ID("Research_LargeVehicles");
            public static readonly ResearchNodeProto.ID LargeVehiclesH = new ResearchNodeProto.ID("Research_LargeVehiclesH");
            public static readonly ResearchNodeProto.ID MaintenanceDepotT4 = new ResearchNodeProto.ID("Research_MaintenanceDepotT4");
            public static readonly ResearchNodeProto.ID OceanicMaterials = new ResearchNodeProto.ID("Research_OceanicMaterials");
            public static readonly ResearchNodeProto.ID OrbitalAssembly = new ResearchNodeProto.ID("Research_OrbitalAssembly");
            /// <summary>
            /// Research_Overclocking is a node id, while Technology.Overclocking below is a
            /// TechnologyProto.ID with the bare string Overclocking, so the node and the technology
            /// carry different strings. SatelliteNetwork follows the same pattern.
            /// </summary>
            public static readonly ResearchNodeProto.ID Overclocking = new ResearchNodeProto.ID("Research_Overclocking");
            public static readonly ResearchNodeProto.ID ResearchLab6 = new ResearchNodeProto.ID("Research_ResearchLab6");
            public static readonly ResearchNodeProto.ID SatelliteNetwork = new ResearchNodeProto.ID("Research_SatelliteNetwork");
            /// <summary>
            /// ShipArmor3, ShipArmor4, ShipWeapons4, ShipWeapons5 and ShipFuelTankUpgrade2 share
            /// tier numbers with World.Fleet's ArmorT3, ArmorT4, Gun4, Gun5 and FuelTankT2. The
            /// node strings are distinct from those part strings.
            /// </summary>
            public static readonly ResearchNodeProto.ID ShipArmor3 = new ResearchNodeProto.ID("Research_ShipArmor3");
            public static readonly ResearchNodeProto.ID ShipArmor4 = new ResearchNodeProto.ID("Research_ShipArmor4");
            public static readonly ResearchNodeProto.ID ShipFuelTankUpgrade2 = new ResearchNodeProto.ID("Research_ShipFuelTankUpgrade2");
            public static readonly ResearchNodeProto.ID ShipRadar3 = new ResearchNodeProto.ID("Research_ShipRadar3");
            public static readonly ResearchNodeProto.ID ShipWeapons4 = new ResearchNodeProto.ID("Research_ShipWeapons4");
            public static readonly ResearchNodeProto.ID ShipWeapons5 = new ResearchNodeProto.ID("Research_ShipWeapons5");
            public static readonly ResearchNodeProto.ID ShipyardT2 = new ResearchNodeProto.ID("Research_ShipyardT2");
            public static readonly ResearchNodeProto.ID SiliconRecovery = new ResearchNodeProto.ID("Research_SiliconRecovery");
            public static readonly ResearchNodeProto.ID SuperDistillation = new ResearchNodeProto.ID("Research_SuperDistillation");
            public static readonly ResearchNodeProto.ID SupercriticalTurbines = new ResearchNodeProto.ID("Research_SupercriticalTurbines");
            public static readonly ResearchNodeProto.ID SynfuelCargoShips = new ResearchNodeProto.ID("Research_SynfuelCargoShips");
            public static readonly ResearchNodeProto.ID SynfuelGenerator = new ResearchNodeProto.ID("Research_SynfuelGenerator");
            public static readonly ResearchNodeProto.ID SynfuelLocomotives = new ResearchNodeProto.ID("Research_SynfuelLocomotives");
            public static readonly ResearchNodeProto.ID SynfuelRefining = new ResearchNodeProto.ID("Research_SynfuelRefining");
            public static readonly ResearchNodeProto.ID SynfuelRockets = new ResearchNodeProto.ID("Research_SynfuelRockets");
            public static readonly ResearchNodeProto.ID SynfuelVehicles = new ResearchNodeProto.ID("Research_SynfuelVehicles");
            public static readonly ResearchNodeProto.ID ThroughputCounters = new ResearchNodeProto.ID("Research_ThroughputCounters");
            public static readonly ResearchNodeProto.ID VehicleAssembly3S = new ResearchNodeProto.ID("Research_VehicleAssembly3S");
        }

        /// <summary>
        /// Technology strings have no prefix. Each equals the matching research node string with
        /// Research_ removed.
        /// </summary>
        public static class Technology
        {
            public static readonly TechnologyProto.ID Overclocking = new TechnologyProto.ID("Overclocking");
            public static readonly TechnologyProto.ID SatelliteNetwork = new TechnologyProto.ID("SatelliteNetwork");
        }

        public static class FoodTypes
        {
            /// <summary>
            /// The food type id is a plain Proto.ID with no prefix.
            /// </summary>
            public static readonly Proto.ID CannedFish = new Proto.ID("CannedFish");
        }

        public static class Colors
        {
            /// <summary>
            /// Two colours named for synfuel, each built from three channel values.
            /// </summary>
            public static readonly ColorRgba SynfuelPrimary = new ColorRgba(46, 125, 96);
            public static readonly ColorRgba SynfuelSecondary = new ColorRgba(58, 58, 64);
        }

        public static class Vehicles
        {
            /// <summary>A vehicle id that its callers read as <c>.Id</c>.</summary>
            public readonly struct VehicleId
            {
                /// <summary>
                /// Readers take .Id to get the DynamicEntityProto.ID, since a VehicleId is not
                /// itself an id type and cannot be passed where one is required.
                /// </summary>
                public readonly DynamicEntityProto.ID Id;

                /// <summary>
                /// The string is turned into the id at once, so two VehicleIds built from the same
                /// string hold ids with equal strings.
                /// </summary>
                public VehicleId(string id) { Id = new DynamicEntityProto.ID(id); }

                /// <summary>
                /// Returns the id's string, so a VehicleId in interpolated text shows the
                /// registered id rather than the struct's type name.
                /// </summary>
                public override string ToString() => Id.Value;
            }

            /// <summary>
            /// Two forms share this class: plain DynamicEntityProto.ID fields, and VehicleId
            /// wrappers for the trucks. A reader takes a wrapped id through .Id and a plain one
            /// directly, so moving a field from one form to the other changes how every reader must
            /// read it.
            /// </summary>
            public static readonly DynamicEntityProto.ID ExcavatorT3S = new DynamicEntityProto.ID("ExcavatorT3S");
            public static readonly DynamicEntityProto.ID LargeExcavator = new DynamicEntityProto.ID("LargeExcavator");
            /// <summary>
            /// There are three large excavator ids here, LargeExcavator, LargeExcavatorH and
            /// LargeExcavatorS, while Costs.Vehicles declares only LargeExcavator and ExcavatorT3S.
            /// </summary>
            public static readonly DynamicEntityProto.ID LargeExcavatorH = new DynamicEntityProto.ID("LargeExcavatorH");
            public static readonly DynamicEntityProto.ID LargeExcavatorS = new DynamicEntityProto.ID("LargeExcavatorS");
            public static readonly VehicleId LargeTruckD = new VehicleId("LargeTruckD");
            public static readonly VehicleId LargeTruckH = new VehicleId("LargeTruckH");
            public static readonly VehicleId LargeTruckS = new VehicleId("LargeTruckS");
            public static readonly DynamicEntityProto.ID TreeHarvesterT2S = new DynamicEntityProto.ID("TreeHarvesterT2S");
            public static readonly DynamicEntityProto.ID TreePlanterT1S = new DynamicEntityProto.ID("TreePlanterT1S");
            /// <summary>
            /// Two T3 truck ids, fluid and loose, stand beside a single TruckT3S entry in
            /// Costs.Vehicles.
            /// </summary>
            public static readonly VehicleId TruckT3FluidS = new VehicleId("TruckT3FluidS");
            public static readonly VehicleId TruckT3LooseS = new VehicleId("TruckT3LooseS");

            public static class VehicleGroups
            {
                /// <summary>
                /// A group id, declared as a plain Proto.ID and separate from the truck ids
                /// themselves.
                /// </summary>
                public static readonly Proto.ID LargeTrucks = new Proto.ID("LargeTrucks");
            }
        }

        /// <summary>
        /// Ids for world-map entities and for new ship parts, kept apart from the buildings above.
        /// Mines and settlements use EntityProto.ID, and the graphics use plain Proto.ID.
        /// </summary>
        public static class World
        {
            public static class Mines
            {
                public static readonly EntityProto.ID CopperMine = new EntityProto.ID("CopperMine");
                public static readonly EntityProto.ID GoldMine = new EntityProto.ID("GoldMine");
                public static readonly EntityProto.ID IronMine = new EntityProto.ID("IronMine");
                public static readonly EntityProto.ID TitaniumMine = new EntityProto.ID("TitaniumMine");
                /// <summary>
                /// There are five mine ids, and VariableMine is the only one not named after a
                /// metal.
                /// </summary>
                public static readonly EntityProto.ID VariableMine = new EntityProto.ID("VariableMine");
            }

            public static class Settlements
            {
                public static readonly EntityProto.ID Settlement8 = new EntityProto.ID("Settlement8");
            }

            public static class Graphics
            {
                /// <summary>
                /// There are eight settlement graphics ids, numbered 1 to 8, while Settlement8 is
                /// the only settlement id declared.
                /// </summary>
                public static readonly Proto.ID SettlementGraphics1 = new Proto.ID("SettlementGraphics1");
                public static readonly Proto.ID SettlementGraphics2 = new Proto.ID("SettlementGraphics2");
                public static readonly Proto.ID SettlementGraphics3 = new Proto.ID("SettlementGraphics3");
                public static readonly Proto.ID SettlementGraphics4 = new Proto.ID("SettlementGraphics4");
                public static readonly Proto.ID SettlementGraphics5 = new Proto.ID("SettlementGraphics5");
                public static readonly Proto.ID SettlementGraphics6 = new Proto.ID("SettlementGraphics6");
                public static readonly Proto.ID SettlementGraphics7 = new Proto.ID("SettlementGraphics7");
                public static readonly Proto.ID SettlementGraphics8 = new Proto.ID("SettlementGraphics8");
            }

            /// <summary>
            /// The ship part ids here are built from strings, unlike the top-level Fleet class,
            /// which copies the base game's. Their tiers continue where the base ones stop: armor
            /// T3 and T4 after T1 and T2, guns 4 and 5 after 1 to 3, engines T4 and T5 after T1 to
            /// T3, bridge T4 after T1 to T3, and fuel tank T2 after T1.
            /// </summary>
            public static class Fleet
            {
                public static class Armor
                {
                    public static readonly FleetEntityPartProto.ID ArmorT3 = new FleetEntityPartProto.ID("ArmorT3");
                    public static readonly FleetEntityPartProto.ID ArmorT4 = new FleetEntityPartProto.ID("ArmorT4");
                }

                public static class Weapons
                {
                    /// <summary>
                    /// Each gun tier has a forward id and a Rear id, as Gun1 to Gun3 do in
                    /// Fleet.Weapons below.
                    /// </summary>
                    public static readonly FleetEntityPartProto.ID Gun4 = new FleetEntityPartProto.ID("Gun4");
                    public static readonly FleetEntityPartProto.ID Gun4Rear = new FleetEntityPartProto.ID("Gun4Rear");
                    public static readonly FleetEntityPartProto.ID Gun5 = new FleetEntityPartProto.ID("Gun5");
                    public static readonly FleetEntityPartProto.ID Gun5Rear = new FleetEntityPartProto.ID("Gun5Rear");
                }

                public static class Engines
                {
                    public static readonly FleetEntityPartProto.ID EngineT4 = new FleetEntityPartProto.ID("EngineT4");
                    public static readonly FleetEntityPartProto.ID EngineT5 = new FleetEntityPartProto.ID("EngineT5");
                }

                public static class Bridges
                {
                    public static readonly FleetEntityPartProto.ID BridgeT4 = new FleetEntityPartProto.ID("BridgeT4");
                }

                public static class FuelTanks
                {
                    public static readonly FleetEntityPartProto.ID FuelTankT2 = new FleetEntityPartProto.ID("FuelTankT2");
                }
            }
        }

        /// <summary>
        /// Holds the lower tiers that World.Fleet's ids continue from. None of the fields here
        /// builds a new string.
        /// </summary>
        public static class Fleet
        {
            // The base game's ship parts and hull, read through this class by FleetData.
            public static class Armor
            {
                public static readonly FleetEntityPartProto.ID ArmorT1 = Mafi.Base.Ids.Fleet.Armor.ArmorT1;
                public static readonly FleetEntityPartProto.ID ArmorT2 = Mafi.Base.Ids.Fleet.Armor.ArmorT2;
            }

            public static class Weapons
            {
                public static readonly FleetEntityPartProto.ID Gun1 = Mafi.Base.Ids.Fleet.Weapons.Gun1;
                public static readonly FleetEntityPartProto.ID Gun1Rear = Mafi.Base.Ids.Fleet.Weapons.Gun1Rear;
                public static readonly FleetEntityPartProto.ID Gun2 = Mafi.Base.Ids.Fleet.Weapons.Gun2;
                public static readonly FleetEntityPartProto.ID Gun2Rear = Mafi.Base.Ids.Fleet.Weapons.Gun2Rear;
                public static readonly FleetEntityPartProto.ID Gun3 = Mafi.Base.Ids.Fleet.Weapons.Gun3;
                public static readonly FleetEntityPartProto.ID Gun3Rear = Mafi.Base.Ids.Fleet.Weapons.Gun3Rear;
            }

            public static class Engines
            {
                public static readonly FleetEntityPartProto.ID EngineT1 = Mafi.Base.Ids.Fleet.Engines.EngineT1;
                public static readonly FleetEntityPartProto.ID EngineT2 = Mafi.Base.Ids.Fleet.Engines.EngineT2;
                public static readonly FleetEntityPartProto.ID EngineT3 = Mafi.Base.Ids.Fleet.Engines.EngineT3;
            }

            public static class Bridges
            {
                public static readonly FleetEntityPartProto.ID BridgeT1 = Mafi.Base.Ids.Fleet.Bridges.BridgeT1;
                public static readonly FleetEntityPartProto.ID BridgeT2 = Mafi.Base.Ids.Fleet.Bridges.BridgeT2;
                public static readonly FleetEntityPartProto.ID BridgeT3 = Mafi.Base.Ids.Fleet.Bridges.BridgeT3;
            }

            public static class FuelTanks
            {
                public static readonly FleetEntityPartProto.ID FuelTankT1 = Mafi.Base.Ids.Fleet.FuelTanks.FuelTankT1;
            }

            public static class Hulls
            {
                /// <summary>
                /// Patrol is the only hull id in the whole class; World.Fleet declares none.
                /// </summary>
                public static readonly FleetEntityHullProto.ID Patrol = Mafi.Base.Ids.Fleet.Hulls.Patrol;
            }
        }

        public static class Settings
        {
            // The names under which ModSettingsDb stores each setting; readers look them up by the same name.
            public const string AddedTrainStationCapacityMultiplier = "AddedTrainStationCapacityMultiplier";
            /// <summary>
            /// Each value repeats its constant's name, so a stored setting's name can be traced
            /// back to its constant by a plain text search.
            /// </summary>
            public const string AddedTrainStationThroughputMultiplier = "AddedTrainStationThroughputMultiplier";
            public const string AddedTrainWagonCapacityMultiplier = "AddedTrainWagonCapacityMultiplier";
            public const string AllowAllProductStorage = "AllowAllProductStorage";
            public const string BaseTrainCapacityMultiplier = "BaseTrainCapacityMultiplier";
            /// <summary>
            /// Throughput settings are kept per tier: four each for flat belts, loose belts and
            /// fluid transport, and two for molten channels. This matches the T4 conveyor and T2
            /// channel ids declared in Transports.
            /// </summary>
            public const string FlatConveyorBeltT1Throughput = "FlatConveyorBeltT1Throughput";
            public const string FlatConveyorBeltT2Throughput = "FlatConveyorBeltT2Throughput";
            public const string FlatConveyorBeltT3Throughput = "FlatConveyorBeltT3Throughput";
            public const string FlatConveyorBeltT4Throughput = "FlatConveyorBeltT4Throughput";
            public const string FluidTransportT1Throughput = "FluidTransportT1Throughput";
            public const string FluidTransportT2Throughput = "FluidTransportT2Throughput";
            public const string FluidTransportT3Throughput = "FluidTransportT3Throughput";
            public const string FluidTransportT4Throughput = "FluidTransportT4Throughput";
            public const string FoodMarketCapacityMultiplier = "FoodMarketCapacityMultiplier";
            public const string LiquidDumpRecipeMultiplier = "LiquidDumpRecipeMultiplier";
            public const string LooseConveyorBeltT1Throughput = "LooseConveyorBeltT1Throughput";
            public const string LooseConveyorBeltT2Throughput = "LooseConveyorBeltT2Throughput";
            public const string LooseConveyorBeltT3Throughput = "LooseConveyorBeltT3Throughput";
            public const string LooseConveyorBeltT4Throughput = "LooseConveyorBeltT4Throughput";
            public const string MoltenChannelT1Throughput = "MoltenChannelT1Throughput";
            public const string MoltenChannelT2Throughput = "MoltenChannelT2Throughput";
            /// <summary>
            /// Two ore sorting plant settings: a base capacity and a sorting duration.
            /// </summary>
            public const string OreSortingPlantBaseCapacity = "OreSortingPlantBaseCapacity";
            public const string OreSortingPlantSortingDuration = "OreSortingPlantSortingDuration";
            public const string ReduceTrainBuildDurationTime = "ReduceTrainBuildDurationTime";
            public const string RemoveStorageThroughputLimit = "RemoveStorageThroughputLimit";
            public const string ShipyardCargoCapacityQuantity = "ShipyardCargoCapacityQuantity";
            /// <summary>
            /// Three transport multipliers, for construction, electricity and maintenance, that
            /// stand beside the per-tier throughput names.
            /// </summary>
            public const string TransportConstructionMultiplier = "TransportConstructionMultiplier";
            public const string TransportElectricityMultiplier = "TransportElectricityMultiplier";
            public const string TransportMaintenanceMultiplier = "TransportMaintenanceMultiplier";
            public const string VehicleCargoPickupDuration = "VehicleCargoPickupDuration";
        }
    }
}
