/*
 * Registers thirteen research nodes that form a lithium, alloy, satellite and fusion branch of the
 * research tree. Every node goes through the same fluent chain on ResearchNodeProtoBuilder. Start
 * sets the title, id, cost and a translator note, and Description and SetGridPosition place the
 * node. AddProductIcon only decorates the node, while the AddXToUnlock calls decide what finishing
 * it grants, and BuildAndAdd stores it in PrototypesDb. Parents are fetched with GetOrThrow, so
 * each node must be built after its parent. The whole branch hangs off ResearchLab6, which has to
 * be in PrototypesDb before RegisterData runs.
 */
using Mafi;
using Mafi.Base;
using Mafi.Core;
using Mafi.Core.Entities;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Mods;
using Mafi.Core.Prototypes;
using Mafi.Core.Research;
using Mafi.Localization;
using UnityEngine;

namespace COIExtended.Core.Research;

/// <summary>
/// Holds no fields; all of its work happens inside the single RegisterData call.
/// </summary>
class LithiumResearchData : IModData
{
    /// <summary>
    /// The blocks below appear in dependency order: moving a child above its parent makes
    /// GetOrThrow throw, because the parent has not been added yet. OceanicMaterials feeds
    /// IonExtraction and AlloyRefinementT1. IonExtraction feeds SiliconRecovery, BatteryChemistry
    /// and CarbonateChemistry. AlloyRefinementT1 feeds the ladle, orbital and depot nodes.
    /// </summary>
    public void RegisterData(ProtoRegistrator registrator)
    {
        // Root of the branch, at column 184. Unlocks the two brine products with their recipes,
        // plus ExhaustClean, which gets no icon of its own. Its only parent is the base game's
        // ResearchLab6, looked up by id, so that node must already exist.
        registrator.ResearchNodeProtoBuilder
            .Start("Oceanic Materials", Ids.Research.OceanicMaterials, ResearchCosts.OceanicMaterials, "title of a research node in the research tree")
            .Description("Explores oceanic minerals, enabling lithium-rich brine from seawater evaporation for chemical chains.", "description of a research node in the research tree")
            .SetGridPosition(new Vector2i(184, 18))
            .AddProductIcon(Ids.Products.BrineLithium)
            .AddProductToUnlock(Ids.Products.BrineLithium)
            .AddProductIcon(Ids.Products.BrineConcentrated)
            .AddProductToUnlock(Ids.Products.BrineConcentrated)
            .AddRecipeToUnlock(Ids.Recipes.LithiumFocusedEvaporation)
            .AddRecipeToUnlock(Ids.Recipes.BrineIntensification)
            .AddProductToUnlock(Ids.Products.ExhaustClean)
            .AddParents(registrator.PrototypesDb.GetOrThrow<ResearchNodeProto>(Ids.Research.ResearchLab6))
            .BuildAndAdd();

        // Along the main line the grid x steps by four per level: 184 for OceanicMaterials, 188
        // here, and 192 for its children SiliconRecovery and BatteryChemistry. Besides products
        // and three recipes it unlocks the ElectrodeSeparator machine. Three later nodes name it
        // as parent, so it must stay above all of them.
        registrator.ResearchNodeProtoBuilder
            .Start("Ion Extraction", Ids.Research.IonExtraction, ResearchCosts.IonExtraction, "title of a research node in the research tree")
            .Description("Unlocks selective ion extraction from brine, producing lithium eluate for purification and early trade.", "description of a research node in the research tree")
            .SetGridPosition(new Vector2i(188, 18))
            .AddProductIcon(Ids.Products.LithiumEluate)
            .AddProductToUnlock(Ids.Products.LithiumEluate)
            .AddProductToUnlock(Ids.Products.LithiumChloride)
            .AddProductIcon(Ids.Products.BrineSpent)
            .AddProductToUnlock(Ids.Products.BrineSpent)
            .AddRecipeToUnlock(Ids.Recipes.LithiumEluateProduction)
            .AddRecipeToUnlock(Ids.Recipes.ElectrodialysisPurification)
            .AddRecipeToUnlock(Ids.Recipes.ChlorAlkaliRegeneration)
            .AddMachineToUnlock(Ids.Machines.ElectrodeSeparator)
            .AddParents(registrator.PrototypesDb.GetOrThrow<ResearchNodeProto>(Ids.Research.OceanicMaterials))
            .BuildAndAdd();

        // Sits at (192, 14), directly above BatteryChemistry at (192, 18) in the same column; both
        // are children of IonExtraction. It unlocks five recipes and adds no product icons or
        // products.
        registrator.ResearchNodeProtoBuilder
            .Start("Silicon recovery", Ids.Research.SiliconRecovery, ResearchCosts.SiliconRecovery, "title of a research node in the research tree")
            .Description("Silicon Recovery unlocks advanced reclamation of broken wafers from microchip production, recycling them back into high-purity polysilicon for significant material savings.", "description of a research node in the research tree")
            .SetGridPosition(new Vector2i(192, 14))
            .AddRecipeToUnlock(Ids.Recipes.MicrochipFinalStageRecycling)
            .AddRecipeToUnlock(Ids.Recipes.MicrochipFinalStageDoped)
            .AddRecipeToUnlock(Ids.Recipes.SiliconWaferRecycling)
            .AddRecipeToUnlock(Ids.Recipes.SiliconWaferRecyclingDoped)
            .AddRecipeToUnlock(Ids.Recipes.SolarPanelMonoAssemblySi)
            .AddParents(registrator.PrototypesDb.GetOrThrow<ResearchNodeProto>(Ids.Research.IonExtraction))
            .BuildAndAdd();

        // Second child of OceanicMaterials, placed below IonExtraction at (188, 22). Besides alloy
        // recipes and ingots it unlocks the LadleFurnace machine. Three later nodes name it as
        // parent and spread down column 192 at y 22, 26 and 30.
        registrator.ResearchNodeProtoBuilder
            .Start("Alloy Refinement I", Ids.Research.AlloyRefinementT1, ResearchCosts.AlloyRefinementT1, "title of a research node in the research tree")
            .Description("Refines metals into durable alloys, enabling stronger shafts and magnets for industrial upgrades.", "description of a research node in the research tree")
            .SetGridPosition(new Vector2i(188, 22))
            .AddRecipeToUnlock(Ids.Recipes.AlnicoAlloying)
            .AddRecipeToUnlock(Ids.Recipes.MnSteelAlloying)
            .AddRecipeToUnlock(Ids.Recipes.NickelOreCrushingPowder)
            .AddRecipeToUnlock(Ids.Recipes.NickelOreCrushing)
            .AddRecipeToUnlock(Ids.Recipes.AluminumFoilRolling)
            .AddProductIcon(Ids.Products.MnSteelIngot)
            .AddProductToUnlock(Ids.Products.MnSteelIngot)
            .AddProductIcon(Ids.Products.AlnicoIngot)
            .AddProductToUnlock(Ids.Products.AlnicoIngot)

            .AddMachineToUnlock(Ids.Machines.LadleFurnace)

            .AddProductToUnlock(Ids.Products.NickelOrePowder)
            .AddProductToUnlock(Ids.Products.NickelOre)
            .AddProductToUnlock(Ids.Products.NickelOreCrushed)
            .AddProductToUnlock(Ids.Products.ManganeseFlakes)
            .AddProductToUnlock(Ids.Products.CobaltPowder)
            .AddProductToUnlock(Ids.Products.AluminumFoil)
            .AddParents(registrator.PrototypesDb.GetOrThrow<ResearchNodeProto>(Ids.Research.OceanicMaterials))
            .BuildAndAdd();

        // Both icons use Mafi.Base.Ids, the base game's scrap products, written with the full
        // prefix to set them apart from the unqualified Ids used elsewhere in this method. The
        // node shows them as icons, but what it unlocks is the five ladle smelting recipes.
        registrator.ResearchNodeProtoBuilder
            .Start("Ladle attachments", Ids.Research.LadleFurnaceScrapRecycling, ResearchCosts.LadleFurnaceScrapRecycling, "title of a research node in the research tree")
            .Description("Advances scrap remelting in the Ladle Furnace, recycling metals and glass for efficient industrial loops.", "description of a research node in the research tree")
            .SetGridPosition(new Vector2i(192, 22))
            .AddProductIcon(Mafi.Base.Ids.Products.IronScrap)
            .AddProductIcon(Mafi.Base.Ids.Products.CopperScrap)
            .AddRecipeToUnlock(Ids.Recipes.LadleSmeltingAluminumScrap)
            .AddRecipeToUnlock(Ids.Recipes.LadleSmeltingBrokenGlass)
            .AddRecipeToUnlock(Ids.Recipes.LadleSmeltingCopperScrap)
            .AddRecipeToUnlock(Ids.Recipes.LadleSmeltingIronScrap)
            .AddRecipeToUnlock(Ids.Recipes.LadleSmeltingGold)
            .AddParents(registrator.PrototypesDb.GetOrThrow<ResearchNodeProto>(Ids.Research.AlloyRefinementT1))
            .BuildAndAdd();

        // Unlocks five satellite products, the thruster assembly recipe and the SatelliteAssembler
        // machine; the thruster is the node's only icon. SatelliteNetwork names this node as
        // parent, so this block has to come before it.
        registrator.ResearchNodeProtoBuilder
            .Start("Orbital Assembly", Ids.Research.OrbitalAssembly, ResearchCosts.OrbitalAssembly, "title of a research node in the research tree")
            .Description("Assembles orbital hardware from alloys and cathodes, enabling satellite launches for beamed power.", "description of a research node in the research tree")
            .SetGridPosition(new Vector2i(192, 26))
            .AddProductIcon(Ids.Products.SatelliteThruster)
            .AddProductToUnlock(Ids.Products.SolarSatellite)
            .AddProductToUnlock(Ids.Products.SolarSatelliteHighNi)
            .AddProductToUnlock(Ids.Products.SupercomputerSatellite)
            .AddProductToUnlock(Ids.Products.RelaySatellite)
            .AddProductToUnlock(Ids.Products.CommsSatellite)
            .AddRecipeToUnlock(Ids.Recipes.SatelliteThrusterAssembly)
            .AddMachineToUnlock(Ids.Machines.SatelliteAssembler)
            .AddParents(registrator.PrototypesDb.GetOrThrow<ResearchNodeProto>(Ids.Research.AlloyRefinementT1))
            .BuildAndAdd();

        // AddAllRecipesOfMachineToUnlock picks up whatever recipes are tied to the
        // MaintenanceDepotT4 id instead of a fixed list. The id comes from Ids.Buildings but is
        // passed to the machine unlock calls.
        registrator.ResearchNodeProtoBuilder
            .Start("Maintenance Depot IV", Ids.Research.MaintenanceDepotT4, ResearchCosts.MaintenanceDepotT4, "title of a research node in the research tree")
            .Description("The fourth level of maintenance depot allows you to make all previous types of maintenance.", "description of a research node in the research tree")
            .SetGridPosition(new Vector2i(192, 30))
            .AddMachineToUnlock(Ids.Buildings.MaintenanceDepotT4)
            .AddAllRecipesOfMachineToUnlock(Ids.Buildings.MaintenanceDepotT4)
            .AddParents(registrator.PrototypesDb.GetOrThrow<ResearchNodeProto>(Ids.Research.AlloyRefinementT1))
            .BuildAndAdd();

        // Unlocks two buildings as layout entities and a technology rather than a product, so its
        // picture comes from AddIcon with an asset path instead of a product icon. It sits four
        // columns right of its parent OrbitalAssembly, at the same y of 26.
        registrator.ResearchNodeProtoBuilder
            .Start("Satellite Network", Ids.Research.SatelliteNetwork, ResearchCosts.SatelliteNetwork, "title of a research node in the research tree")
            .Description("Deploys and manages satellite arrays for wireless power beaming, with network health and redundancy.", "description of a research node in the research tree")
            .SetGridPosition(new Vector2i(196, 26))
            .AddRecipeToUnlock(Ids.Recipes.SolarSatelliteAssembly)
            .AddLayoutEntityToUnlock(Ids.Buildings.SatelliteReceiver)
            .AddLayoutEntityToUnlock(Ids.Buildings.SatelliteControlCenter)
            .AddTechnologyToUnlock(Ids.Technology.SatelliteNetwork, false)
            .AddIcon("Assets/Core/Icons/SatelliteNetwork.png")
            .AddParents(registrator.PrototypesDb.GetOrThrow<ResearchNodeProto>(Ids.Research.OrbitalAssembly))
            .BuildAndAdd();

        // Placed at (192, 18), between SiliconRecovery at (192, 14) and the ladle node at (192,
        // 22), as another child of IonExtraction. Unlocks the ElectrodeCoater plus cathode,
        // battery pack and lithium carbonate recipes. It is the parent of IsotopeEnrichment, so
        // the whole fusion line depends on it.
        registrator.ResearchNodeProtoBuilder
            .Start("Battery Chemistry", Ids.Research.BatteryChemistry, ResearchCosts.BatteryChemistry, "title of a research node in the research tree")
            .Description("Develops lithium-ion cathodes and packs, powering EVs and early solar storage with high energy density.", "description of a research node in the research tree")
            .SetGridPosition(new Vector2i(192, 18))
            .AddMachineToUnlock(Ids.Machines.ElectrodeCoater)
            .AddRecipeToUnlock(Ids.Recipes.NMCBlending)
            .AddRecipeToUnlock(Ids.Recipes.CoarseNMCBlending)
            .AddRecipeToUnlock(Ids.Recipes.NMCCathodeCoating)
            .AddRecipeToUnlock(Ids.Recipes.HighNiCathodeCoating)
            .AddRecipeToUnlock(Ids.Recipes.BatteryPackAssemblyLiIon)
            .AddRecipeToUnlock(Ids.Recipes.LithiumCarbonatePrecipitation)
            .AddProductIcon(Ids.Products.CathodeNMC)
            .AddProductToUnlock(Ids.Products.CathodeNMC)
            .AddProductIcon(Ids.Products.CathodeHighNi)
            .AddProductToUnlock(Ids.Products.CathodeHighNi)
            .AddProductIcon(Ids.Products.BatteryPackLithium)
            .AddProductToUnlock(Ids.Products.BatteryPackLithium)
            .AddProductToUnlock(Ids.Products.LithiumCarbonate)
            .AddProductToUnlock(Ids.Products.NMCPrecursorMix)
            .AddParents(registrator.PrototypesDb.GetOrThrow<ResearchNodeProto>(Ids.Research.IonExtraction))
            .BuildAndAdd();

        // First node of the fusion line. From here x grows by four per node at a fixed y of 14:
        // 196 here, 200 for FusionIgnition and 204 for SupercriticalTurbines. Besides the lithium
        // isotopes it unlocks heavy water, deuterium and argon recipes.
        registrator.ResearchNodeProtoBuilder
            .Start("Isotope Enrichment", Ids.Research.IsotopeEnrichment, ResearchCosts.IsotopeEnrichment, "title of a research node in the research tree")
            .Description("Separates lithium isotopes for fusion fuel, enabling tritium breeding and advanced coolant systems.", "description of a research node in the research tree")
            .SetGridPosition(new Vector2i(196, 14))
            .AddRecipeToUnlock(Ids.Recipes.LithiumIsotopeEnrichment)
            .AddProductIcon(Ids.Products.EnrichedLi6)
            .AddProductToUnlock(Ids.Products.EnrichedLi6)
            .AddProductIcon(Ids.Products.EnrichedLi7)
            .AddProductToUnlock(Ids.Products.EnrichedLi7)
            .AddRecipeToUnlock(Ids.Recipes.HeavyWaterFractionation)
            .AddRecipeToUnlock(Ids.Recipes.DeuteriumExtraction)
            .AddProductToUnlock(Ids.Products.HeavyWater)
            .AddProductToUnlock(Ids.Products.ArgonGas)
            .AddRecipeToUnlock(Ids.Recipes.ArgonAirSeparation)
            .AddRecipeToUnlock(Ids.Recipes.ArgonDistillation)
            .AddParents(registrator.PrototypesDb.GetOrThrow<ResearchNodeProto>(Ids.Research.BatteryChemistry))
            .BuildAndAdd();

        // Unlocks the FusionReactor building together with fuel rod, tritium and helium products
        // and recipes. Its parent is IsotopeEnrichment, so reaching it takes the chain
        // OceanicMaterials, IonExtraction, BatteryChemistry, IsotopeEnrichment.
        registrator.ResearchNodeProtoBuilder
            .Start("Fusion Ignition", Ids.Research.FusionIgnition, ResearchCosts.FusionIgnition, "title of a research node in the research tree")
            .Description("Ignites D-T fusion for clean baseload power, with breeding mode for tritium sustainment.", "description of a research node in the research tree")
            .SetGridPosition(new Vector2i(200, 14))
            .AddRecipeToUnlock(Ids.Recipes.DTFuelAssembly)
            .AddProductIcon(Ids.Products.DTFusionFuelRods)
            .AddProductIcon(Ids.Products.HeliumGas)
            .AddLayoutEntityToUnlock(Ids.Buildings.FusionReactor)
            .AddProductToUnlock(Ids.Products.DTFusionFuelRods)
            .AddProductToUnlock(Ids.Products.DTFusionFuelRodsSpent)
            .AddProductToUnlock(Ids.Products.TritiumGas)
            .AddRecipeToUnlock(Ids.Recipes.HeliumCooling)
            .AddProductToUnlock(Ids.Products.HeliumCooled)
            .AddRecipeToUnlock(Ids.Recipes.HeliumAirSeparation)
            .AddRecipeToUnlock(Ids.Recipes.HeliumDistillation)
            .AddProductToUnlock(Ids.Products.HeliumGas)
            .AddParents(registrator.PrototypesDb.GetOrThrow<ResearchNodeProto>(Ids.Research.IsotopeEnrichment))
            .BuildAndAdd();

        // Last node on the y = 14 line, at x 204. Its two ids come from Ids.Machines but are
        // unlocked with AddLayoutEntityToUnlock, and it has no icon calls.
        registrator.ResearchNodeProtoBuilder
            .Start("Supercritical Turbines", Ids.Research.SupercriticalTurbines, ResearchCosts.SupercriticalTurbines, "title of a research node in the research tree")
            .Description("Integrates full steam expansion into one turbine for efficient GW generation from fusion heat.", "description of a research node in the research tree")
            .SetGridPosition(new Vector2i(204, 14))
            .AddLayoutEntityToUnlock(Ids.Machines.MultistageTurbine)
            .AddLayoutEntityToUnlock(Ids.Machines.PowerGeneratorT3)
            .AddParents(registrator.PrototypesDb.GetOrThrow<ResearchNodeProto>(Ids.Research.FusionIgnition))
            .BuildAndAdd();

        // Third child of IonExtraction. It sits at (196, 18), eight columns right of its parent
        // rather than four, because (192, 18) is held by BatteryChemistry. It unlocks soda ash and
        // salt chemistry, plus an alkaline water treatment recipe.
        registrator.ResearchNodeProtoBuilder
            .Start("Carbonate Chemistry", Ids.Research.CarbonateChemistry, ResearchCosts.CarbonateChemistry, "title of a research node in the research tree")
            .Description("Refines impure salts into soda ash for lithium precipitation and industrial chemicals.", "description of a research node in the research tree")
            .SetGridPosition(new Vector2i(196, 18))
            .AddProductToUnlock(Ids.Products.SodaAsh)
            .AddProductIcon(Ids.Products.SodaAsh)
            .AddProductToUnlock(Ids.Products.SaltMixImpure)
            .AddProductToUnlock(Ids.Products.CausticSoda)
            .AddProductIcon(Ids.Products.HydrogenChloride)
            .AddProductToUnlock(Ids.Products.HydrogenChloride)
            .AddRecipeToUnlock(Ids.Recipes.SodaAshProduction)
            .AddRecipeToUnlock(Ids.Recipes.ImpureSaltElectrolysis)
            .AddRecipeToUnlock(Ids.Recipes.ImpureSaltFertilizer)
            .AddRecipeToUnlock(Ids.Recipes.WaterTreatmentAlkaline)
            .AddParents(registrator.PrototypesDb.GetOrThrow<ResearchNodeProto>(Ids.Research.IonExtraction))
            .BuildAndAdd();
    }
}
