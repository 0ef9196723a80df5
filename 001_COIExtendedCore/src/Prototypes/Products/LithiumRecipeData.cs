/*
 * Builds a set of recipe prototypes for lithium, battery, isotope, gas and waste chains, and adds
 * extra conveyor and pipe ports to existing machines taken from Mafi.Base ids so those recipes
 * have connections. RegisterData is the single entry point: it first loads three port shapes into
 * fields, then calls one helper per recipe family in a fixed order. Each helper fetches machine
 * prototypes from the registrator's prototype database, sometimes adds ports to them, and chains
 * the recipe builder from Start through inputs, duration, power and outputs to BuildAndAdd. Port
 * additions change shared machine prototypes. A port added in one helper is therefore present for
 * every recipe built on that machine afterwards, including recipes in later helpers.
 */
using Mafi;
using Mafi.Core;
using Mafi.Core.Factory.Machines;
using Mafi.Core.Factory.Recipes;
using Mafi.Core.Mods;
using Mafi.Core.Products;
using Mafi.Core.Ports.Io;
using Mafi.Core.Prototypes;
using Mafi.Localization;

namespace COIExtended.Core.Prototypes.Products {
    // Most of validation & misconfigure check is done by vanilla game
    // So no need to try-catch each element, everything is fine
    class LithiumRecipeData : IModData {
    /// <summary>
    /// Loose-material conveyor port shape, set in RegisterData before any helper runs. Helpers pass
    /// it to AddInputPort or AddOutputPort when a machine needs an extra bulk connection.
    /// </summary>
    private IoPortShapeProto m_loosePort;
    /// <summary>
    /// Pipe port shape, used for the extra fluid connections on the enrichment plant, reprocessing
    /// plant and air separator.
    /// </summary>
    private IoPortShapeProto m_fluidPort;
    /// <summary>
    /// Flat conveyor port shape, used for extra unit-item connections on the enrichment plant,
    /// compactor, microchip machine, T2 assembler and silicon reactor.
    /// </summary>
    private IoPortShapeProto m_unitPort;
    /// <summary>
    /// The three port fields are filled first because the port-adding helpers read them; calling
    /// such a helper before these assignments would give it an unset field. After that, call order
    /// decides which extra ports a shared machine already has when each recipe on it is built.
    /// </summary>
    public void RegisterData(ProtoRegistrator registrator) {
            // Data
        m_loosePort = (registrator.PrototypesDb.GetOrThrow<IoPortShapeProto>(Mafi.Base.Ids.IoPortShapes.LooseMaterialConveyor));
        m_fluidPort = (registrator.PrototypesDb.GetOrThrow<IoPortShapeProto>(Mafi.Base.Ids.IoPortShapes.Pipe));
        m_unitPort = (registrator.PrototypesDb.GetOrThrow<IoPortShapeProto>(Mafi.Base.Ids.IoPortShapes.FlatConveyor));
            // Methods
        this.addAdditionalOutputToChemicalPlants(registrator);
        // IndustrialMixerT2 gets its extra loose output here, ahead of the NMC blending recipes
        // built on the same mixer further down.
        this.addAdditionalOutputToT2Mixer(registrator);
        addHydrogenChlorideSynthesis(registrator);
        addEvaporationPondRecipes(registrator);
        addIntensifierRecipes(registrator);
        // Acid regeneration and, further down, deuterium recipes use ElectrolyzerT2 before
        // addSaltMixRecipes adds its extra loose input and output. Those recipes are built while
        // the machine still has only the ports it had before.
        addAcidRegenRecipes(registrator);
        addNewCrushingRecipes(registrator);
        addNMCMixingRecipes(registrator);
        addEnrichmentRecipes(registrator);
        addDeuteriumRecipes(registrator);
        addFoilRecipes(registrator);
        addHeliumCoolingRecipes(registrator);
        addSpentRodReprocessingRecipes(registrator);
        addMnSteelRecipes(registrator);
        addAlnicoAlloyRecipes(registrator);
        // addArgonRecipes adds two pipe outputs to the air separator. addHeliumRecipes, called
        // last, adds none of its own and builds on the same machine, so its recipes see those
        // ports only because this call comes earlier.
        addArgonRecipes(registrator);
        addLadleFurnaceScrapRecipes(registrator);
        // The T2 robotic assembler used here gets its extra loose input and flat output only
        // later, in addLithiumElectronicsDoping. addMechanicalPartsT2Recipes comes after that
        // call, so it sees those ports.
        addAlloyAssemblerRecipes(registrator);
        addSodaAshAbstraction(registrator);
        addSaltMixRecipes(registrator);
        addAlkalineWaterTreatment(registrator);
        addLithiumElectronicsDoping(registrator);
        addWasteAndScrapRelatedRecipes(registrator);
        addMechanicalPartsT2Recipes(registrator);
        addHeliumRecipes(registrator);
    }
    /// <summary>
    /// Adds one loose output to both chemical plant tiers, then builds the two T2 recipes that need
    /// it, passing the already-fetched T2 prototype along. Those recipes are therefore created
    /// after the port is attached.
    /// </summary>
    private void addAdditionalOutputToChemicalPlants(ProtoRegistrator registrator) {
        var chemicalPlant = registrator.PrototypesDb.GetOrThrow<MachineProto>(Mafi.Base.Ids.Machines.ChemicalPlant);
        var chemicalPlantT2 = registrator.PrototypesDb.GetOrThrow<MachineProto>(Mafi.Base.Ids.Machines.ChemicalPlant2);
        chemicalPlant.AddOutputPort(this.m_loosePort, null, null);
        chemicalPlantT2.AddOutputPort(this.m_loosePort, null, null);
        this.addElectrodialysisRecipes(registrator, chemicalPlantT2);
        this.addLithiumPrecipitatorRecipes(registrator, chemicalPlantT2);
    }
    private void addAdditionalOutputToT2Mixer(ProtoRegistrator registrator) {
        var mixerT2 = registrator.PrototypesDb.GetOrThrow<MachineProto>(Mafi.Base.Ids.Machines.IndustrialMixerT2);
        mixerT2.AddOutputPort(this.m_loosePort, null, null);
    }
    /// <summary>
    /// Per 45 s batch, 4 hydrogen plus 7 chlorine (11 units) give 10 hydrogen chloride at 180%
    /// power. Hydrogen chloride made here and by chlor-alkali regeneration is consumed in this file
    /// by flare venting and by caustic scrubbing, each taking 96 per batch.
    /// </summary>
    private static void addHydrogenChlorideSynthesis(ProtoRegistrator registrator) {
        var chemicalPlant = registrator.PrototypesDb.GetOrThrow<MachineProto>(Mafi.Base.Ids.Machines.ChemicalPlant);
        registrator.RecipeProtoBuilder
            .Start("Hydrogen chloride synthesis", Ids.Recipes.HydrogenChlorideSynthesis, chemicalPlant)
            .AddInput(4, Mafi.Base.Ids.Products.Hydrogen, "A")
            .AddInput(7, Mafi.Base.Ids.Products.Chlorine, "B")
            .SetDuration(45.Seconds())
            .SetPowerMultiplier(180.Percent())
            .AddOutput(10, Ids.Products.HydrogenChloride, "X")
            .BuildAndAdd();
    }
    /// <summary>
    /// Heated pond: 96 seawater gives 24 lithium brine and 3 salt per 60 s. Intensification takes
    /// 72 lithium brine per 60 s batch, so three ponds running this recipe feed one intensifier (3
    /// × 24 = 72).
    /// </summary>
    private static void addEvaporationPondRecipes(ProtoRegistrator registrator) {
        var evaporationPondHeated = registrator.PrototypesDb.GetOrThrow<MachineProto>(Mafi.Base.Ids.Machines.EvaporationPondHeated);
        registrator.RecipeProtoBuilder
            .Start("Focused evaporation for Brine (lithium)", Ids.Recipes.LithiumFocusedEvaporation, evaporationPondHeated)
            .AddInput(96, Mafi.Base.Ids.Products.Seawater, "A")
            .SetDuration(60.Seconds())
            .SetPowerMultiplier(140.Percent())
            .AddOutput(24, Ids.Products.BrineLithium, "Y")
            .AddOutput(3, Mafi.Base.Ids.Products.Salt, "X")
            .BuildAndAdd();
    }
    /// <summary>
    /// 72 lithium brine plus 12 steam (84 in) give 12 concentrated brine and 60 water (72 out) per
    /// 60 s at 170% power. The thermal desalinator is reused unchanged; no ports are added to it.
    /// </summary>
    private static void addIntensifierRecipes(ProtoRegistrator registrator) {
        MachineProto thermalDesalinatorBase = registrator.PrototypesDb.GetOrThrow<MachineProto>(Mafi.Base.Ids.Machines.ThermalDesalinator);
        registrator.RecipeProtoBuilder
            .Start("Brine Intensification", Ids.Recipes.BrineIntensification, thermalDesalinatorBase)
            .AddInput(72, Ids.Products.BrineLithium, "A")
            .AddInput(12, Mafi.Base.Ids.Products.SteamSp, "B")
            .SetDuration(60.Seconds())
            .SetPowerMultiplier(170.Percent())
            .AddOutput(12, Ids.Products.BrineConcentrated, "X")
            .AddOutput(60, Mafi.Base.Ids.Products.Water, "W")
            .BuildAndAdd();
    }
    /// <summary>
    /// Takes the T2 chemical plant from its caller instead of looking it up. Per 30 s, 12 lithium
    /// eluate split into 8 lithium chloride and 4 impure salt mix. The 4 impure salt match one
    /// batch of either impure-salt recipe in addSaltMixRecipes, and the 8 lithium chloride match
    /// one precipitation batch.
    /// </summary>
    private void addElectrodialysisRecipes(ProtoRegistrator registrator, MachineProto chemicalPlantT2) {
                registrator.RecipeProtoBuilder
                    .Start("Electrodialysis Purification", Ids.Recipes.ElectrodialysisPurification, chemicalPlantT2)
                    .AddInput(12, Ids.Products.LithiumEluate, "A")
                    .SetDuration(30.Seconds())
                    .SetPowerMultiplier(160.Percent())
                    .AddOutput(8, Ids.Products.LithiumChloride, "V")
                    .AddOutput(4, Ids.Products.SaltMixImpure, "W")
                    .BuildAndAdd();
    }
    /// <summary>
    /// On ElectrolyzerT2, 21 spent brine give 5 hydrogen chloride and 16 ordinary brine per 60 s.
    /// Input and output quantities both total 21.
    /// </summary>
    private static void addAcidRegenRecipes(ProtoRegistrator registrator) {
        var electrolyzerT2 = registrator.PrototypesDb.GetOrThrow<MachineProto>(Mafi.Base.Ids.Machines.ElectrolyzerT2);
        registrator.RecipeProtoBuilder
            .Start("Chlor-Alkali Regeneration", Ids.Recipes.ChlorAlkaliRegeneration, electrolyzerT2)
            .AddInput(21, Ids.Products.BrineSpent, "A")
            .SetDuration(60.Seconds())
            .SetPowerMultiplier(160.Percent())
            .AddOutput(5, Ids.Products.HydrogenChloride, "X")
            .AddOutput(16, Mafi.Base.Ids.Products.Brine, "Y")
            .BuildAndAdd();
    }
    /// <summary>
    /// 8 lithium chloride plus 6 soda ash give 5 lithium carbonate and 9 salt per 180 s. One
    /// electrodialysis machine makes 8 lithium chloride every 30 s, enough for six precipitators
    /// (180 / 30). One Solvay batch (12 soda ash per 180 s) covers two of them.
    /// </summary>
    private void addLithiumPrecipitatorRecipes(ProtoRegistrator registrator, MachineProto chemicalPlantT2) {
                    registrator.RecipeProtoBuilder
                        .Start("Lithium Carbonate Precipitation", Ids.Recipes.LithiumCarbonatePrecipitation, chemicalPlantT2)
                        .AddInput(8, Ids.Products.LithiumChloride, "F")
                        .AddInput(6, Ids.Products.SodaAsh, "E")
                        .SetDuration(180.Seconds())
                        .SetPowerMultiplier(130.Percent())
                        .AddOutput(5, Ids.Products.LithiumCarbonate, "W")
                        .AddOutput(9, Mafi.Base.Ids.Products.Salt, "V")
                        .BuildAndAdd();
    }
    /// <summary>
    /// Two stages on the same large crusher, each 16 to 16. Crushing takes 30 s and milling 40 s,
    /// so four crushers running milling keep pace with three running crushing (16/30 × 3 = 16/40 ×
    /// 4 = 1.6 per second).
    /// </summary>
    private static void addNewCrushingRecipes(ProtoRegistrator registrator) {
        var crusher = registrator.PrototypesDb.GetOrThrow<MachineProto>(Mafi.Base.Ids.Machines.CrusherLarge); 
        registrator.RecipeProtoBuilder
            .Start("Nickel Ore Crushing", Ids.Recipes.NickelOreCrushing, crusher)
            .AddInput(16, Ids.Products.NickelOre, "*")
            .SetDuration(30.Seconds())
            .SetPowerMultiplier(120.Percent())
            .AddOutput(16, Ids.Products.NickelOreCrushed, "*")
            .BuildAndAdd();
        registrator.RecipeProtoBuilder
            .Start("Nickel Ore Milling", Ids.Recipes.NickelOreCrushingPowder, crusher)
            .AddInput(16, Ids.Products.NickelOreCrushed, "*")
            .SetDuration(40.Seconds())
            .SetPowerMultiplier(140.Percent())
            .AddOutput(16, Ids.Products.NickelOrePowder, "*")
            .BuildAndAdd();
    }
        /// <summary>
        /// Two routes to the same precursor mix, both taking 4 manganese flakes and 2 cobalt
        /// powder. The fine route uses 12 milled powder and returns all 18 input units as mix. The
        /// coarse route skips milling by taking 16 crushed ore, but gives only 16 mix plus 6 slag
        /// from 22 units.
        /// </summary>
        private static void addNMCMixingRecipes(ProtoRegistrator registrator) {
            var mixer = registrator.PrototypesDb.GetOrThrow<MachineProto>(Mafi.Base.Ids.Machines.IndustrialMixerT2);
            registrator.RecipeProtoBuilder
                .Start("NMC Precursor Blending", Ids.Recipes.NMCBlending, mixer)
                .AddInput(12, Ids.Products.NickelOrePowder, "*")
                .AddInput(4, Ids.Products.ManganeseFlakes, "*")
                .AddInput(2, Ids.Products.CobaltPowder, "*")
                .SetDuration(60.Seconds())
                .SetPowerMultiplier(135.Percent())
                .AddOutput(18, Ids.Products.NMCPrecursorMix, "Z")
                .BuildAndAdd();
            registrator.RecipeProtoBuilder
                .Start("Coarse NMC Blending", Ids.Recipes.CoarseNMCBlending, mixer)
                .AddInput(16, Ids.Products.NickelOreCrushed, "*")
                .AddInput(4, Ids.Products.ManganeseFlakes, "*")
                .AddInput(2, Ids.Products.CobaltPowder, "*")
                .SetDuration(60.Seconds())
                .SetPowerMultiplier(125.Percent())
                .AddOutput(16, Ids.Products.NMCPrecursorMix, "Z")
                .AddOutput(6, Mafi.Base.Ids.Products.Slag, "X")
                .BuildAndAdd();
        }
    /// <summary>
    /// The enrichment plant gets one pipe input and one flat output before both recipes on it are
    /// built. Isotope enrichment splits 16 lithium chloride into 2 Li6 and 14 Li7 over 240 s at
    /// 220% power, keeping the total at 16.
    /// </summary>
    private void addEnrichmentRecipes(ProtoRegistrator registrator) {
        var enrichmentPlant = registrator.PrototypesDb.GetOrThrow<MachineProto>(Mafi.Base.Ids.Machines.UraniumEnrichmentPlant);
        enrichmentPlant.AddInputPort(this.m_fluidPort, null, null);
        enrichmentPlant.AddOutputPort(this.m_unitPort, null, null);
        registrator.RecipeProtoBuilder
            .Start("Lithium Isotope Enrichment", Ids.Recipes.LithiumIsotopeEnrichment, enrichmentPlant)
            .AddInput(16, Ids.Products.LithiumChloride, "A")
            .SetDuration(240.Seconds())
            .SetPowerMultiplier(220.Percent())
            .AddOutput(2, Ids.Products.EnrichedLi6, "W")
            .AddOutput(14, Ids.Products.EnrichedLi7, "Z")
            .BuildAndAdd();
        // One tritium plus one deuterium make one fuel rod per 60 s, so rod output is capped by
        // whichever gas runs short first.
        registrator.RecipeProtoBuilder
            .Start("DT Fusion Fuel Rod Loading", Ids.Recipes.DTFuelAssembly, enrichmentPlant)
            .AddInput(1, Ids.Products.TritiumGas, "B")
            .AddInput(1, Ids.Products.DeuteriumGas, "D")
            .SetDuration(60.Seconds())
            .SetPowerMultiplier(140.Percent())
            .AddOutput(1, Ids.Products.DTFusionFuelRods, "Z")
            .BuildAndAdd();
    }
    /// <summary>
    /// Fractionation returns 99 of its 100 water, so each 300 s batch consumes 1 water net and
    /// yields 1 heavy water at 200% power.
    /// </summary>
    private static void addDeuteriumRecipes(ProtoRegistrator registrator) {
        var electrolyzerT2 = registrator.PrototypesDb.GetOrThrow<MachineProto>(Mafi.Base.Ids.Machines.ElectrolyzerT2);
        registrator.RecipeProtoBuilder
            .Start("Heavy Water Fractionation", Ids.Recipes.HeavyWaterFractionation, electrolyzerT2)
            .AddInput(100, Mafi.Base.Ids.Products.Water, "A")
            .SetDuration(300.Seconds())
            .SetPowerMultiplier(200.Percent())
            .AddOutput(1, Ids.Products.HeavyWater, "X")
            .AddOutput(99, Mafi.Base.Ids.Products.Water, "Y")
            .BuildAndAdd();
        // 2 heavy water give 2 deuterium and 1 oxygen per 60 s. One extraction batch needs two
        // fractionation batches (600 s), so ten fractionators keep one extractor busy.
        registrator.RecipeProtoBuilder
            .Start("Deuterium Extraction", Ids.Recipes.DeuteriumExtraction, electrolyzerT2)
            .AddInput(2, Ids.Products.HeavyWater, "A")
            .SetDuration(60.Seconds())
            .SetPowerMultiplier(150.Percent())
            .AddOutput(2, Ids.Products.DeuteriumGas, "X")
            .AddOutput(1, Mafi.Base.Ids.Products.Oxygen, "Y")
            .BuildAndAdd();
    }
        /// <summary>
        /// The compactor gets a flat conveyor input, then rolls 10 aluminum into 10 foil per 60 s.
        /// Solar assembly later takes 2 foil per batch, so one rolling batch covers five of them.
        /// </summary>
        private void addFoilRecipes(ProtoRegistrator registrator) {
            var compactor = registrator.PrototypesDb.GetOrThrow<MachineProto>(Mafi.Base.Ids.Machines.Compactor);
            compactor.AddInputPort(this.m_unitPort, null, null);
            registrator.RecipeProtoBuilder
                .Start("Aluminum Foil Rolling", Ids.Recipes.AluminumFoilRolling, compactor)
                .AddInput(10, Mafi.Base.Ids.Products.Aluminum, "B")
                .SetDuration(60.Seconds())
                .SetPowerMultiplier(120.Percent())
                .AddOutput(10, Ids.Products.AluminumFoil, "X")
                .BuildAndAdd();
        }

        /// <summary>
        /// 10 helium gas give 8 cooled helium, and 2 gas come back out per 15 s at 300% power.
        /// Looping the 2 back means each batch draws 8 fresh gas.
        /// </summary>
        private static void addHeliumCoolingRecipes(ProtoRegistrator registrator) {
            var chiller = registrator.PrototypesDb.GetOrThrow<MachineProto>(Mafi.Base.Ids.Machines.WaterChiller);
            registrator.RecipeProtoBuilder
                .Start("Helium Cooling", Ids.Recipes.HeliumCooling, chiller)
                .AddInput(10, Ids.Products.HeliumGas, "A")
                .SetDuration(15.Seconds())
                .SetPowerMultiplier(300.Percent())
                .AddOutput(8, Ids.Products.HeliumCooled, "X")
                .AddOutput(2, Ids.Products.HeliumGas, "Y")
                .BuildAndAdd();
        }

        /// <summary>
        /// The reprocessing plant gets an extra pipe output and an extra loose output. 20 spent
        /// rods return 18 tritium, 2 deuterium and 1 slag per 180 s. Reloading 18 rods at one
        /// tritium and one deuterium each then needs 16 more deuterium from extraction.
        /// </summary>
        private void addSpentRodReprocessingRecipes(ProtoRegistrator registrator) {
            var plant = registrator.PrototypesDb.GetOrThrow<MachineProto>(Mafi.Base.Ids.Machines.NuclearFuelReprocessingPlant);
            plant.AddOutputPort(this.m_fluidPort, null, null);
            plant.AddOutputPort(this.m_loosePort, null, null);
            registrator.RecipeProtoBuilder
                .Start("DT Rod Reprocessing", Ids.Recipes.DTRodReprocessing, plant)
                .AddInput(20, Ids.Products.DTFusionFuelRodsSpent, "E")
                .SetDuration(180.Seconds())
                .SetPowerMultiplier(200.Percent())
                .AddOutput(18, Ids.Products.TritiumGas, "J")
                .AddOutput(2, Ids.Products.DeuteriumGas, "W")
                .AddOutput(1, Mafi.Base.Ids.Products.Slag, "V")
                .BuildAndAdd();
        }

    /// <summary>
    /// The ladle furnace uses this module's own Ids.Machines, not Mafi.Base, and must already be in
    /// the prototype database when this runs. 8 iron, 2 manganese, 1 graphite and 2 water (13 in)
    /// give 9 ingots and 1 slag per 90 s at 60% power.
    /// </summary>
    private static void addMnSteelRecipes(ProtoRegistrator registrator) {
        var ladleFurnace = registrator.PrototypesDb.GetOrThrow<MachineProto>(Ids.Machines.LadleFurnace);
        registrator.RecipeProtoBuilder
            .Start("Manganese Steel Alloying", Ids.Recipes.MnSteelAlloying, ladleFurnace)
            .AddInput(8, Mafi.Base.Ids.Products.Iron, "C")
            .AddInput(2, Ids.Products.ManganeseFlakes, "A")
            .AddInput(1, Mafi.Base.Ids.Products.Graphite, "F")
            .AddInput(2, Mafi.Base.Ids.Products.Water, "D")
            .SetDuration(90.Seconds())
            .SetPowerMultiplier(60.Percent())
            .AddOutput(9, Ids.Products.MnSteelIngot, "X")
            .AddOutput(1, Mafi.Base.Ids.Products.Slag, "Y")
            .BuildAndAdd();
    }

    /// <summary>
    /// 6 nickel powder, 2 cobalt, 4 aluminum, 1 argon, 1 graphite and 2 water give 9 alnico ingots
    /// and 1 slag per 120 s. The single argon equals one Argon Air Separation batch's output.
    /// </summary>
    private static void addAlnicoAlloyRecipes(ProtoRegistrator registrator) {
        var ladleFurnace = registrator.PrototypesDb.GetOrThrow<MachineProto>(Ids.Machines.LadleFurnace);
        registrator.RecipeProtoBuilder
            .Start("Alnico Magnet Alloying", Ids.Recipes.AlnicoAlloying, ladleFurnace)
            .AddInput(6, Ids.Products.NickelOrePowder, "A")
            .AddInput(2, Ids.Products.CobaltPowder, "B")
            .AddInput(4, Mafi.Base.Ids.Products.Aluminum, "C")
            .AddInput(1, Ids.Products.ArgonGas, "G")
            .AddInput(1, Mafi.Base.Ids.Products.Graphite, "F")
            .AddInput(2, Mafi.Base.Ids.Products.Water, "D")
            .SetDuration(120.Seconds())
            .SetPowerMultiplier(140.Percent())
            .AddOutput(9, Ids.Products.AlnicoIngot, "X")
            .AddOutput(1, Mafi.Base.Ids.Products.Slag, "Y")
            .BuildAndAdd();
    }

    /// <summary>
    /// Both extra ports are pipe outputs on the same air separator. Neither recipe declares inputs.
    /// Air separation splits 100 units per 120 s (21 oxygen, 78 nitrogen, 1 argon).
    /// </summary>
    private void addArgonRecipes(ProtoRegistrator registrator) {
        var asu = registrator.PrototypesDb.GetOrThrow<MachineProto>(Mafi.Base.Ids.Machines.AirSeparator);
        asu.AddOutputPort(this.m_fluidPort, null, null);
        asu.AddOutputPort(this.m_fluidPort, null, null);

        registrator.RecipeProtoBuilder
            .Start("Argon Air Separation", Ids.Recipes.ArgonAirSeparation, asu)
            .SetDuration(120.Seconds())
            .SetPowerMultiplier(150.Percent())
            .AddOutput(21, Mafi.Base.Ids.Products.Oxygen, "X")
            .AddOutput(78, Mafi.Base.Ids.Products.Nitrogen, "Y")
            .AddOutput(1, Ids.Products.ArgonGas, "Z")
            .BuildAndAdd();

        // Distillation also outputs 100 units (1 + 50 + 10 + 39), in half the time at 225% power.
        // It gives the same argon per batch, so the argon rate doubles, while 39 units shift from
        // nitrogen and oxygen to clean exhaust.
        registrator.RecipeProtoBuilder
            .Start("Argon Distillation", Ids.Recipes.ArgonDistillation, asu)
            .SetDuration(60.Seconds())
            .SetPowerMultiplier(225.Percent())
            .AddOutput(1, Ids.Products.ArgonGas, "W")
            .AddOutput(50, Mafi.Base.Ids.Products.Nitrogen, "X")
            .AddOutput(10, Mafi.Base.Ids.Products.Oxygen, "Y")
            .AddOutput(39, Ids.Products.ExhaustClean, "Z")
            .BuildAndAdd();
    }
    /// <summary>
    /// Builds on the same air separator without adding ports. It depends on addArgonRecipes having
    /// run first, as it does in RegisterData. Air separation mirrors the argon recipe with helium
    /// in the 1-unit slot.
    /// </summary>
    private void addHeliumRecipes(ProtoRegistrator registrator) {
        var asu = registrator.PrototypesDb.GetOrThrow<MachineProto>(Mafi.Base.Ids.Machines.AirSeparator);

        registrator.RecipeProtoBuilder
            .Start("Helium Air Separation", Ids.Recipes.HeliumAirSeparation, asu)
            .SetDuration(120.Seconds())
            .SetPowerMultiplier(150.Percent())
            .AddOutput(21, Mafi.Base.Ids.Products.Oxygen, "X")
            .AddOutput(78, Mafi.Base.Ids.Products.Nitrogen, "Y")
            .AddOutput(1, Ids.Products.HeliumGas, "Z")
            .BuildAndAdd();

        // 3 helium, 50 nitrogen, 10 oxygen and 39 clean exhaust per 60 s at 300% power, so helium
        // comes out three times faster per batch than argon distillation gives argon.
        registrator.RecipeProtoBuilder
            .Start("Helium Distillation", Ids.Recipes.HeliumDistillation, asu)
            .SetDuration(60.Seconds())
            .SetPowerMultiplier(300.Percent())
            .AddOutput(3, Ids.Products.HeliumGas, "W")
            .AddOutput(50, Mafi.Base.Ids.Products.Nitrogen, "X")
            .AddOutput(10, Mafi.Base.Ids.Products.Oxygen, "Y")
            .AddOutput(39, Ids.Products.ExhaustClean, "Z")
            .BuildAndAdd();
    }



    /// <summary>
    /// Five scrap recipes on the ladle furnace, each with 1 graphite, 2 water, a 10 s batch, 60%
    /// power and 2 clean exhaust flagged isByProduct. Iron, copper and aluminum melt 16 to 16,
    /// glass 24 to 16, and gold 24 to 24.
    /// </summary>
    private void addLadleFurnaceScrapRecipes(ProtoRegistrator registrator) {
        var ladleFurnace = registrator.PrototypesDb.GetOrThrow<MachineProto>(Ids.Machines.LadleFurnace);

        registrator.RecipeProtoBuilder
            .Start("Iron scrap smelting (ladle)", Ids.Recipes.LadleSmeltingIronScrap, ladleFurnace)
            .AddInput(16, Mafi.Base.Ids.Products.IronScrap, "B")
            .AddInput(1, Mafi.Base.Ids.Products.Graphite, "F")
            .AddInput(2, Mafi.Base.Ids.Products.Water, "D")
            .SetDuration(10.Seconds())
            .AddOutput(16, Mafi.Base.Ids.Products.MoltenIron, "W")
            .AddOutput(2, Ids.Products.ExhaustClean, "E", isByProduct: true)
            .SetPowerMultiplier(60.Percent())
            .BuildAndAdd();

        registrator.RecipeProtoBuilder
            .Start("Copper scrap smelting (ladle)", Ids.Recipes.LadleSmeltingCopperScrap, ladleFurnace)
            .AddInput(16, Mafi.Base.Ids.Products.CopperScrap, "A")
            .AddInput(1, Mafi.Base.Ids.Products.Graphite, "F")
            .AddInput(2, Mafi.Base.Ids.Products.Water, "D")
            .SetDuration(10.Seconds())
            .AddOutput(16, Mafi.Base.Ids.Products.MoltenCopper, "V")
            .AddOutput(2, Ids.Products.ExhaustClean, "E", isByProduct: true)
            .SetPowerMultiplier(60.Percent())
            .BuildAndAdd();

        registrator.RecipeProtoBuilder
            .Start("Aluminum scrap smelting (ladle)", Ids.Recipes.LadleSmeltingAluminumScrap, ladleFurnace)
            .AddInput(16, Mafi.Base.Ids.Products.AluminumScrap, "B")
            .AddInput(1, Mafi.Base.Ids.Products.Graphite, "F")
            .AddInput(2, Mafi.Base.Ids.Products.Water, "D")
            .SetDuration(10.Seconds())
            .AddOutput(16, Mafi.Base.Ids.Products.MoltenAluminum, "W")
            .AddOutput(2, Ids.Products.ExhaustClean, "E", isByProduct: true)
            .SetPowerMultiplier(60.Percent())
            .BuildAndAdd();

        registrator.RecipeProtoBuilder
            .Start("Glass scrap smelting (ladle)", Ids.Recipes.LadleSmeltingBrokenGlass, ladleFurnace)
            .AddInput(24, Mafi.Base.Ids.Products.BrokenGlass, "A")
            .AddInput(1, Mafi.Base.Ids.Products.Graphite, "F")
            .AddInput(2, Mafi.Base.Ids.Products.Water, "D")
            .SetDuration(10.Seconds())
            .AddOutput(16, Mafi.Base.Ids.Products.MoltenGlass, "V")
            .AddOutput(2, Ids.Products.ExhaustClean, "E", isByProduct: true)
            .SetPowerMultiplier(60.Percent())
            .BuildAndAdd();

        registrator.RecipeProtoBuilder
            .Start("Gold scrap smelting (ladle)", Ids.Recipes.LadleSmeltingGold, ladleFurnace)
            .AddInput(24, Mafi.Base.Ids.Products.GoldScrap, "A")
            .AddInput(1, Mafi.Base.Ids.Products.Graphite, "F")
            .AddInput(2, Mafi.Base.Ids.Products.Water, "D")
            .SetDuration(10.Seconds())
            .AddOutput(24, Mafi.Base.Ids.Products.Gold, "X")
            .AddOutput(2, Ids.Products.ExhaustClean, "E", isByProduct: true)
            .SetPowerMultiplier(60.Percent())
            .BuildAndAdd();
    }

    /// <summary>
    /// Battery pack: 12 NMC cathode plus 4 manganese steel ingots give 1 pack per 60 s. Satellite
    /// thruster: 12 high-nickel cathode, 3 alnico and 2 Electronics4 give 1 thruster per 150 s, so
    /// one 9-ingot alnico batch supplies three thrusters.
    /// </summary>
    private static void addAlloyAssemblerRecipes(ProtoRegistrator registrator) {
        var assembler = registrator.PrototypesDb.GetOrThrow<MachineProto>(Mafi.Base.Ids.Machines.AssemblyRoboticT2);

        registrator.RecipeProtoBuilder
            .Start("Battery Pack Assembly (Li-ion)", Ids.Recipes.BatteryPackAssemblyLiIon, assembler)
            .AddInput(12, Ids.Products.CathodeNMC, "A")
            .AddInput(4, Ids.Products.MnSteelIngot, "B")
            .SetDuration(60.Seconds())
            .SetPowerMultiplier(120.Percent())
            .AddOutput(1, Ids.Products.BatteryPackLithium, "X")
            .BuildAndAdd();

        registrator.RecipeProtoBuilder
            .Start("Satellite Thruster Module Assembly", Ids.Recipes.SatelliteThrusterAssembly, assembler)
            .AddInput(12, Ids.Products.CathodeHighNi, "A")
            .AddInput(3, Ids.Products.AlnicoIngot, "B")
            .AddInput(2, Mafi.Base.Ids.Products.Electronics4, "C")
            .SetDuration(150.Seconds())
            .SetPowerMultiplier(140.Percent())
            .AddOutput(1, Ids.Products.SatelliteThruster, "X")
            .BuildAndAdd();
    }

        /// <summary>
        /// 24 brine, 4 ammonia and 6 carbon dioxide give 12 soda ash per 180 s on the T2 chemical
        /// plant. The plant's extra loose output was added in the first helper call.
        /// </summary>
        private static void addSodaAshAbstraction(ProtoRegistrator registrator) {
            var chemicalPlantT2 = registrator.PrototypesDb.GetOrThrow<MachineProto>(Mafi.Base.Ids.Machines.ChemicalPlant2);
            registrator.RecipeProtoBuilder
                .Start("Soda Ash Production (Solvay)", Ids.Recipes.SodaAshProduction, chemicalPlantT2)
                .AddInput(24, Mafi.Base.Ids.Products.Brine, "A")
                .AddInput(4, Mafi.Base.Ids.Products.Ammonia, "B")
                .AddInput(6, Mafi.Base.Ids.Products.CarbonDioxide, "C")
                .SetDuration(180.Seconds())
                .SetPowerMultiplier(150.Percent())
                .AddOutput(12, Ids.Products.SodaAsh, "W")
                .BuildAndAdd();
        }

        /// <summary>
        /// ElectrolyzerT2 gets one loose output and one loose input here. This happens after the
        /// acid regeneration and deuterium recipes on it were already built. Electrolysis turns 4
        /// impure salt into 2 chlorine and 2 caustic soda per 60 s.
        /// </summary>
        private void addSaltMixRecipes(ProtoRegistrator registrator) {
            var electrolyzerT2 = registrator.PrototypesDb.GetOrThrow<MachineProto>(Mafi.Base.Ids.Machines.ElectrolyzerT2);
            electrolyzerT2.AddOutputPort(this.m_loosePort, null, null);
            electrolyzerT2.AddInputPort(this.m_loosePort, null, null);
            registrator.RecipeProtoBuilder
                .Start("Impure Salt Electrolysis", Ids.Recipes.ImpureSaltElectrolysis, electrolyzerT2)
                .AddInput(4, Ids.Products.SaltMixImpure, "B")
                .SetDuration(60.Seconds())
                .SetPowerMultiplier(140.Percent())
                .AddOutput(2, Mafi.Base.Ids.Products.Chlorine, "Y")
                .AddOutput(2, Ids.Products.CausticSoda, "Z")
                .BuildAndAdd();

            // A second sink for the same impure salt on the T2 chemical plant: 4 salt plus 2
            // ammonia give 3 fertilizer and 1 slag per 90 s. Either this recipe or electrolysis
            // absorbs one electrodialysis batch.
            var chemicalPlantT2 = registrator.PrototypesDb.GetOrThrow<MachineProto>(Mafi.Base.Ids.Machines.ChemicalPlant2);
            registrator.RecipeProtoBuilder
                .Start("Impure Salt Fertilizer Conversion", Ids.Recipes.ImpureSaltFertilizer, chemicalPlantT2)
                .AddInput(4, Ids.Products.SaltMixImpure, "E")
                .AddInput(2, Mafi.Base.Ids.Products.Ammonia, "A")
                .SetDuration(90.Seconds())
                .SetPowerMultiplier(120.Percent())
                .AddOutput(3, Mafi.Base.Ids.Products.FertilizerChemical, "Z")
                .AddOutput(1, Mafi.Base.Ids.Products.Slag, "W")
                .BuildAndAdd();
        }

        /// <summary>
        /// The water treatment plant gets an extra loose input. Per 30 s, 80 waste water, 4 caustic
        /// soda and 4 sand give 50 water and 10 sludge. No power multiplier is set, unlike most
        /// recipes in this file.
        /// </summary>
        private void addAlkalineWaterTreatment(ProtoRegistrator registrator) {
            var waterTreatment = registrator.PrototypesDb.GetOrThrow<MachineProto>(Mafi.Base.Ids.Machines.WaterTreatmentPlant);
            waterTreatment.AddInputPort(this.m_loosePort, null, null);
            registrator.RecipeProtoBuilder
                .Start("Water treatment (alkaline)", Ids.Recipes.WaterTreatmentAlkaline, waterTreatment)
                .AddInput(80, Mafi.Base.Ids.Products.WasteWater, "A")
                .AddInput(4, Ids.Products.CausticSoda, "E")
                .AddInput(4, Mafi.Base.Ids.Products.Sand, "C")
                .SetDurationSeconds(30)
                .AddOutput(50, Mafi.Base.Ids.Products.Water, "Y")
                .AddOutput(10, Mafi.Base.Ids.Products.Sludge, "X")
                .BuildAndAdd();
        }

        /// <summary>
        /// The T2 microchip machine gets a flat output and a loose input. Both final-stage recipes
        /// take 18 stage-4B chips and 4 gold. Each turns out 48 units in total. The doped one adds
        /// 2 lithium chloride and shifts 4 units from broken wafers to chips (36 and 12 become 40
        /// and 8).
        /// </summary>
        private void addLithiumElectronicsDoping(ProtoRegistrator registrator) {
            var microchipT2 = registrator.PrototypesDb.GetOrThrow<MachineProto>(Mafi.Base.Ids.Machines.MicrochipMachineT2);
            microchipT2.AddOutputPort(this.m_unitPort, null, null);
            microchipT2.AddInputPort(this.m_loosePort, null, null);

            registrator.RecipeProtoBuilder
                .Start("Microchip manufacturing final recycling", Ids.Recipes.MicrochipFinalStageRecycling, microchipT2)
                .AddInput(18, Mafi.Base.Ids.Products.MicrochipsStage4B, "A")
                .AddInput(4, Mafi.Base.Ids.Products.Gold, "FBC")
                .SetDuration(60.Seconds())
                .AddOutput(36, Mafi.Base.Ids.Products.Microchips, "X")
                .AddOutput(12, Ids.Products.SiliconWaferBroken, "Z")
                .BuildAndAdd();

            registrator.RecipeProtoBuilder
                .Start("Microchip manufacturing final recycling", Ids.Recipes.MicrochipFinalStageDoped, microchipT2)
                .AddInput(18, Mafi.Base.Ids.Products.MicrochipsStage4B, "A")
                .AddInput(4, Mafi.Base.Ids.Products.Gold, "FBC")
                .AddInput(2, Ids.Products.LithiumChloride, "*")
                .SetDuration(60.Seconds())
                .AddOutput(40, Mafi.Base.Ids.Products.Microchips, "X")
                .AddOutput(8, Ids.Products.SiliconWaferBroken, "Z")
                .BuildAndAdd();

            // This is the same AssemblyRoboticT2 prototype used in addAlloyAssemblerRecipes and
            // addMechanicalPartsT2Recipes. The loose input and flat output added here therefore
            // apply to every recipe on that assembler. Each solar batch takes 2 foil, 4 wafers and
            // 2 lithium chloride, and gives 8 mono cells plus 4 broken wafers.
            var solarPanelMonoAssembly2 = registrator.PrototypesDb.GetOrThrow<MachineProto>(Mafi.Base.Ids.Machines.AssemblyRoboticT2);
            solarPanelMonoAssembly2.AddInputPort(this.m_loosePort, null, null);
            solarPanelMonoAssembly2.AddOutputPort(this.m_unitPort, null, null);

            registrator.RecipeProtoBuilder
                .Start("Mono solar assembly si panel", Ids.Recipes.SolarPanelMonoAssemblySi, solarPanelMonoAssembly2)
                .AddInput(2, Ids.Products.AluminumFoil, "*")
                .AddInput(4, Mafi.Base.Ids.Products.SiliconWafer, "*")
                .AddInput(2, Ids.Products.LithiumChloride, "*")
                .SetDuration(60.Seconds())
                .AddOutput(8, Mafi.Base.Ids.Products.SolarCellMono, "X")
                .AddOutput(4, Ids.Products.SiliconWaferBroken, "Z")
                .BuildAndAdd();

            // The silicon reactor gets a loose input and a flat input. Both recycling recipes run
            // at 0.2 polysilicon per second (2 per 10 s, 3 per 15 s). Adding 4 lithium chloride
            // raises the yield per 16 broken wafers from 2 to 3.
            var siliconWaferReactor = registrator.PrototypesDb.GetOrThrow<MachineProto>(Mafi.Base.Ids.Machines.SiliconReactor);
            siliconWaferReactor.AddInputPort(this.m_loosePort, null, null);
            siliconWaferReactor.AddInputPort(this.m_unitPort, null, null);
            registrator.RecipeProtoBuilder
                .Start("Recycled Silicon wafers", Ids.Recipes.SiliconWaferRecycling, siliconWaferReactor)
                .AddInput(16, Ids.Products.SiliconWaferBroken, "*")
                .SetDuration(10.Seconds())
                .AddOutput(2, Mafi.Base.Ids.Products.PolySilicon, "*")
                .BuildAndAdd();
            registrator.RecipeProtoBuilder
                .Start("Recycled Silicon wafers doped", Ids.Recipes.SiliconWaferRecyclingDoped, siliconWaferReactor)
                .AddInput(16, Ids.Products.SiliconWaferBroken, "*")
                .AddInput(4, Ids.Products.LithiumChloride, "*")
                .SetDuration(15.Seconds())
                .AddOutput(3, Mafi.Base.Ids.Products.PolySilicon, "*")
                .BuildAndAdd();
        }

        /// <summary>
        /// Fetches eight machine prototypes and adds no ports to any of them. The venting and
        /// dumping recipes destroy their input, with DestroyReason.BeingCleanedExplicitly. The
        /// later recipes convert brine and acid wastes into reusable brine, salt or waste water.
        /// </summary>
        private void addWasteAndScrapRelatedRecipes(ProtoRegistrator registrator) {
            var smokeStack = registrator.PrototypesDb.GetOrThrow<MachineProto>(Mafi.Base.Ids.Machines.SmokeStack);
            var smokeStackLarge = registrator.PrototypesDb.GetOrThrow<MachineProto>(Mafi.Base.Ids.Machines.SmokeStackLarge);
            var solidBurner = registrator.PrototypesDb.GetOrThrow<MachineProto>(Mafi.Base.Ids.Machines.SolidBurner);
            var flare = registrator.PrototypesDb.GetOrThrow<MachineProto>(Mafi.Base.Ids.Machines.Flare);
            var scrubber = registrator.PrototypesDb.GetOrThrow<MachineProto>(Mafi.Base.Ids.Machines.ExhaustScrubber);
            var wtp = registrator.PrototypesDb.GetOrThrow<MachineProto>(Mafi.Base.Ids.Machines.WaterTreatmentPlant);
            var wasteDump = registrator.PrototypesDb.GetOrThrow<MachineProto>(Mafi.Base.Ids.Machines.WasteDump);
            var chemicalPlant2 = registrator.PrototypesDb.GetOrThrow<MachineProto>(Mafi.Base.Ids.Machines.ChemicalPlant2);

            // Small stacks take 12 units per 10 s and large stacks 36, so one large stack replaces
            // three small ones for helium, argon and clean exhaust alike.
            registrator.RecipeProtoBuilder
                .Start("Helium venting in small smoke stack", Ids.Recipes.HeliumVentingSm, smokeStack)
                .AddInput(12, Ids.Products.HeliumGas, "*")
                .SetProductsDestroyReason(DestroyReason.BeingCleanedExplicitly)
                .EnablePartialExecution(25.Percent())
                .SetDuration(10.Seconds())
                .BuildAndAdd();
            registrator.RecipeProtoBuilder
                .Start("Helium venting in large smoke stack", Ids.Recipes.HeliumVentingLg, smokeStackLarge)
                .AddInput(36, Ids.Products.HeliumGas, "*")
                .SetProductsDestroyReason(DestroyReason.BeingCleanedExplicitly)
                .EnablePartialExecution(25.Percent())
                .SetDuration(10.Seconds())
                .BuildAndAdd();
            registrator.RecipeProtoBuilder
                .Start("Argon venting in small smoke stack", Ids.Recipes.ArgonVentingSm, smokeStack)
                .AddInput(12, Ids.Products.ArgonGas, "*")
                .SetProductsDestroyReason(DestroyReason.BeingCleanedExplicitly)
                .EnablePartialExecution(25.Percent())
                .SetDuration(10.Seconds())
                .BuildAndAdd();
            registrator.RecipeProtoBuilder
                .Start("Argon venting in large smoke stack", Ids.Recipes.ArgonVentingLg, smokeStackLarge)
                .AddInput(36, Ids.Products.ArgonGas, "*")
                .SetProductsDestroyReason(DestroyReason.BeingCleanedExplicitly)
                .EnablePartialExecution(25.Percent())
                .SetDuration(10.Seconds())
                .BuildAndAdd();
            // Partial execution shares differ by recipe in this method: 25% for helium, argon and
            // deuterium, 10% for hydrogen chloride, 50% for clean exhaust and 1% for the brine
            // dumps.
            registrator.RecipeProtoBuilder
                .Start("Deuterium venting in flare", Ids.Recipes.DeuteriumVenting, flare)
                .AddInput(8, Ids.Products.DeuteriumGas, "*")
                .SetProductsDestroyReason(DestroyReason.BeingCleanedExplicitly)
                .EnablePartialExecution(25.Percent())
                .SetDuration(10.Seconds())
                .BuildAndAdd();
            // This AddOutput overload takes port name, product and quantity in that order, unlike
            // the quantity-first calls elsewhere. 96 hydrogen chloride become 96 polluted air per
            // 20 s.
            registrator.RecipeProtoBuilder
                .Start("Hydrogen chloride venting in flare", Ids.Recipes.HydrogenChlorideVenting, flare)
                .AddInput(96, Ids.Products.HydrogenChloride, "A")
                .SetProductsDestroyReason(DestroyReason.BeingCleanedExplicitly)
                .EnablePartialExecution(10.Percent())
                .SetDuration(20.Seconds())
                .AddOutput("VIRTUAL", Mafi.Base.Ids.Products.PollutedAir, 96.Quantity())
                .BuildAndAdd();
            registrator.RecipeProtoBuilder
                .Start("Clean exhaust venting in small smoke stack", Ids.Recipes.CleanExhaustVentingSm, smokeStack)
                .AddInput(12, Ids.Products.ExhaustClean, "*")
                .SetProductsDestroyReason(DestroyReason.BeingCleanedExplicitly)
                .EnablePartialExecution(50.Percent())
                .SetDuration(10.Seconds())
                .BuildAndAdd();
            registrator.RecipeProtoBuilder
                .Start("Clean exhaust venting in large smoke stack", Ids.Recipes.CleanExhaustVentingLg, smokeStackLarge)
                .AddInput(36, Ids.Products.ExhaustClean, "*")
                .SetProductsDestroyReason(DestroyReason.BeingCleanedExplicitly)
                .EnablePartialExecution(50.Percent())
                .SetDuration(10.Seconds())
                .BuildAndAdd();
            // 2 units of brine enter per 2 s batch. The polluted water produced differs by brine
            // type: 3 for spent, 6 for concentrated, 4 for lithium brine.
            registrator.RecipeProtoBuilder
                .Start("Spent brine dumping", Ids.Recipes.SpentBrineDumping, wasteDump)
                .SetProductsDestroyReason(DestroyReason.BeingCleanedExplicitly)
                .AddInput(2, Ids.Products.BrineSpent, "*")
                .AddOutput(3, Mafi.Base.Ids.Products.PollutedWater, "VIRTUAL")
                .SetDurationSeconds(2)
                .EnablePartialExecution(1.Percent())
                .BuildAndAdd();
            registrator.RecipeProtoBuilder
                .Start("Concentrated brine dumping", Ids.Recipes.ConcentratedBrineDumping, wasteDump)
                .SetProductsDestroyReason(DestroyReason.BeingCleanedExplicitly)
                .AddInput(2, Ids.Products.BrineConcentrated, "*")
                .AddOutput(6, Mafi.Base.Ids.Products.PollutedWater, "VIRTUAL")
                .SetDurationSeconds(2)
                .EnablePartialExecution(1.Percent())
                .BuildAndAdd();
            registrator.RecipeProtoBuilder
                .Start("Lithium brine dumping", Ids.Recipes.LithiumBrineDumping, wasteDump)
                .SetProductsDestroyReason(DestroyReason.BeingCleanedExplicitly)
                .AddInput(2, Ids.Products.BrineLithium, "*")
                .AddOutput(4, Mafi.Base.Ids.Products.PollutedWater, "VIRTUAL")
                .SetDurationSeconds(2)
                .EnablePartialExecution(1.Percent())
                .BuildAndAdd();

            // Handles the same 96 hydrogen chloride as one flare batch, but over 60 s, yielding
            // waste water and salt instead of polluted air. 240 units in (96 + 48 + 96) give 160
            // out (144 + 16).
            registrator.RecipeProtoBuilder
                .Start("Hydrogen Chloride Scrubbing", Ids.Recipes.HydrogenChlorideScrubbing, chemicalPlant2)
                .AddInput(96, Ids.Products.HydrogenChloride, "A")
                .AddInput(48, Ids.Products.CausticSoda, "E")
                .AddInput(96, Mafi.Base.Ids.Products.Water, "B")
                .SetDuration(60.Seconds())
                .SetPowerMultiplier(140.Percent())
                .AddOutput(144, Mafi.Base.Ids.Products.WasteWater, "Z")
                .AddOutput(16, Mafi.Base.Ids.Products.Salt, "W")
                .BuildAndAdd();

            // All three treatments turn 96 brine into 72 ordinary brine plus 16 salt. They differ
            // only in caustic soda and time: 24 over 60 s for lithium brine, 18 over 75 s for
            // concentrated, 12 over 45 s for spent. No power multiplier is set.
            registrator.RecipeProtoBuilder
                .Start("Lithium brine treatment", Ids.Recipes.BrineLithiumTreatment, wtp)
                .AddInput(96, Ids.Products.BrineLithium, "A")
                .AddInput(24, Ids.Products.CausticSoda, "C")
                .SetDuration(60.Seconds())
                .AddOutput(72, Mafi.Base.Ids.Products.Brine, "Y")
                .AddOutput(16, Mafi.Base.Ids.Products.Salt, "X")
                .BuildAndAdd();
            registrator.RecipeProtoBuilder
                .Start("Concentrated brine treatment", Ids.Recipes.BrineConcentratedTreatment, wtp)
                .AddInput(96, Ids.Products.BrineConcentrated, "A")
                .AddInput(18, Ids.Products.CausticSoda, "C")
                .SetDuration(75.Seconds())
                .AddOutput(72, Mafi.Base.Ids.Products.Brine, "Y")
                .AddOutput(16, Mafi.Base.Ids.Products.Salt, "X")
                .BuildAndAdd();
            registrator.RecipeProtoBuilder
                .Start("Spent brine treatment", Ids.Recipes.BrineSpentTreatment, wtp)
                .AddInput(96, Ids.Products.BrineSpent, "B")
                .AddInput(12, Ids.Products.CausticSoda, "C")
                .SetDuration(45.Seconds())
                .AddOutput(72, Mafi.Base.Ids.Products.Brine, "Y")
                .AddOutput(16, Mafi.Base.Ids.Products.Salt, "X")
                .BuildAndAdd();

        }

        /// <summary>
        /// The only public helper besides RegisterData. Both recipes keep a 1:4 ingot-to-parts
        /// ratio in 15 s. The T1 assembler makes 16 parts from 4 ingots and the T2 makes 32 from 8,
        /// doubling the throughput per machine.
        /// </summary>
        public void addMechanicalPartsT2Recipes(ProtoRegistrator registrator) {
            var assembler = registrator.PrototypesDb.GetOrThrow<MachineProto>(Mafi.Base.Ids.Machines.AssemblyRoboticT2);
            var assemblerT1 = registrator.PrototypesDb.GetOrThrow<MachineProto>(Mafi.Base.Ids.Machines.AssemblyRoboticT1);
            registrator.RecipeProtoBuilder
                .Start("Mechanical Parts T2 Assembly", Ids.Recipes.MechanicalPartsT2Assembly4, assemblerT1)
                .AddInput(4, Ids.Products.MnSteelIngot, "*")
                .SetDuration(15.Seconds())
                .AddOutput(16, Ids.Products.MechanicalPartsT2, "*")
                .BuildAndAdd();
            registrator.RecipeProtoBuilder
                .Start("Mechanical Parts T2 Assembly", Ids.Recipes.MechanicalPartsT2Assembly5, assembler)
                .AddInput(8, Ids.Products.MnSteelIngot, "*")
                .SetDuration(15.Seconds())
                .AddOutput(32, Ids.Products.MechanicalPartsT2, "*")
                .BuildAndAdd();
        }
    }
}
