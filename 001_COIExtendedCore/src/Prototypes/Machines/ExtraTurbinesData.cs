/*
 * Registers two power-chain prototypes in the game's prototype database: a turbine that turns
 * super-pressure steam into mechanical power, and a generator that turns mechanical power into
 * electricity. RegisterData builds the turbine first and the generator second. Both builders fetch
 * existing product prototypes through GetOrThrow, so the steam, mechanical power and electricity
 * products must already be registered. Each builder parses an ASCII layout with the registrator's
 * layout parser and one extra custom token, adds the proto, and then attaches a two-second shaft
 * inertia parameter to the proto that Add returned.
 */
using Mafi;
using Mafi.Base;
using Mafi.Base.Prototypes.Machines.PowerGenerators;
using Mafi.Collections;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core;
using Mafi.Core.Entities.Animations;
using Mafi.Core.Factory.MechanicalPower;
using Mafi.Core.Mods;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;
using Mafi.Core.Research;
using Mafi.Localization;
using System.Collections.Generic;

namespace COIExtended.Core.Prototypes.Machines;

/// <summary>
/// The tuning constants are static readonly fields, and some are built from others, so their
/// textual order matters: C# runs static initializers top to bottom, and a field that referenced a
/// later one would read that field's default value. Traced through, OUTPUT_SCALE_MIN_AT is 10%,
/// OUTPUT_SCALE_MAX_AT is 25%, HUNDRED_MINUS_INPUT_SCALE_MAX_AT is 100% − 80% = 20%,
/// SWITCHING_GEN_STOP_AT is 80% and SWITCHING_GEN_START_AT is 25% + 10% = 35%. In this file
/// RECIPE_DURATION feeds the turbine and OUTPUT_SCALE_MIN feeds the generator.
/// </summary>
internal class ExtraTurbinesData : IModData
{
    /// <summary>Time it takes to produce one unit of product when machine runs at 100%.</summary>
    private static readonly Duration RECIPE_DURATION = 10.Seconds();

    /// <summary>Stop the machine when minimum output falls bellow this.</summary>
    public static readonly Percent STOP_OUTPUT_BELOW = 10.Percent();

    /// <summary>Start the machine when minimum output falls above this.</summary>
    public static readonly Percent START_OUTPUT_ABOVE = 25.Percent();

    /// <summary>Min output scaling at zero output.</summary>
    public static readonly Percent OUTPUT_SCALE_MIN = 25.Percent();

    /// <summary>The output scale minimum where ouput is this percent of max output.</summary>
    public static readonly Percent OUTPUT_SCALE_MIN_AT = STOP_OUTPUT_BELOW;

    /// <summary>The output scale maximum where ouput is this percent of max output.</summary>
    public static readonly Percent OUTPUT_SCALE_MAX_AT = START_OUTPUT_ABOVE;

    /// <summary>The output eletrical power input scale maximum where ouput is this percent of max output.</summary>
    public static readonly Percent INPUT_SCALE_MAX_AT = 80.Percent();

    /// <summary>The hundred minus input scale maximum, where ouput is this percent of max output.</summary>
    public static readonly Percent HUNDRED_MINUS_INPUT_SCALE_MAX_AT = Percent.Hundred - INPUT_SCALE_MAX_AT;

    /// <summary>Stop when the electrical power input scale falls bellow this percent of max output.</summary>
    public static readonly Percent SWITCHING_GEN_STOP_AT = INPUT_SCALE_MAX_AT;

    /// <summary>Start when the electrical power input scale rises above this percent of max output.</summary>
    public static readonly Percent SWITCHING_GEN_START_AT = OUTPUT_SCALE_MAX_AT + 10.Percent();

    /// <summary>Start to lose power with eletrical power input scale at this percentage.</summary>
    public static readonly Percent LOSSES_START_AT_INPUT_SCALE = 25.Percent();

    /// <summary>The mech power lost when start to consume electricity.</summary>
    public static readonly MechPower LOSSES_PER_ENTITY = 200.KwMech();

    /// <summary>
    /// Called through IModData. Any missing product or invalid layout makes this call throw, from
    /// GetOrThrow or from ParseLayoutOrThrow.
    /// </summary>
    public void RegisterData(ProtoRegistrator registrator)
    {
        addMultistageTurbine(registrator);
        addFusionGenerator(registrator);
    }

    /// <summary>
    /// Runs the shared lookups once, and then the local function below builds and registers the
    /// turbine.
    /// </summary>
    private static void addMultistageTurbine(ProtoRegistrator registrator)
    {
        ProtosDb protosDb = registrator.PrototypesDb;
        // Mechanical power is the turbine's output product. The same lookup is repeated in the
        // generator builder, where it is the input.
        ProductProto mechProduct = protosDb.GetOrThrow<ProductProto>(IdsCore.Products.MechanicalPower);
        // These layout rows are captured by the local function and parsed as the turbine's
        // footprint.
        string[] shape = {
                        "                     ^@X         ",
                        "   [3][3][3][3][3][3][3][3][2]   ",
                        "   [3][3][3][3][3][3][3][3][2]   ",
                        "P|>[3][3][3][3][3][3][3][3][2]>|Q",
                        "   [3][3][3][3][3][3][3][3][2]   ",
                        "   [3][3][3][3][3][3][3][3][2]   ",
                        "         A@^                     "
            };

        // This local function captures protosDb, mechProduct, shape and registrator from the
        // enclosing method rather than taking parameters. It is invoked exactly once, at the end
        // of that method.
        void addPrimaryTurbine()
        {
            var entityId = Ids.Machines.MultistageTurbine;
            // Builds the proto strings from the display name and a localized description. The
            // Loc.Str key comes first, then the description text, then a second text.
            var strings = Proto.CreateStr(
                entityId,
                "Multistage turbine",
                Loc.Str("Supercritical fusion turbine desc",
                    "Integrated turbine for full steam expansion, condensing super-pressure steam to depleted in one unit.",
                    "High-efficiency combined turbine for fusion steam."));
            // The parser is wrapped with SomeOption so that .Value can unwrap it at the parse
            // call.
            var parser = registrator.LayoutParser.SomeOption();
            Lyst<KeyValuePair<char, int>> extraCustomTokens = new();
            // The 'X' character is mapped to 3 in extraCustomTokens. The separate customTokens
            // argument stays null.
            extraCustomTokens.Add(Make.Kvp('X', 3));

            // Each 10-second recipe consumes 32 SteamSp and yields 32 SteamDepleted, which is 3.2
            // units per second each way at 100%. The turbine outputs up to 144,000 kW, or 144 MW,
            // of mechanical power. The animation loops at 50% speed, and the turbine appears in
            // the general power toolbar category.
            var turbine = protosDb.Add(
                new MechPowerGeneratorFromProductProto(
                    entityId,
                    strings,
                    parser.Value.ParseLayoutOrThrow(new (
                                requirementsCheckOverride: null,
                                customTokens: null,
                                digUnderBuildingsRequiredToBuild: false,
                                unreachableCellIdOverride: null,
                                systemTags: null,
                                standardResolver: null,
                                stackingHeightResolver: null,
                                maxGenericLayoutSizeOverride: null,
                                layoutBufferOverride: null,
                                extraCustomTokens: extraCustomTokens,
                                optionalTile: false,
                                layoutElevationOverride: null,
                                resolverForSpecialTokensOverride: null),
                            shape),

                    Costs.Machines.MultistageTurbine.MapToEntityCosts(registrator),
                    RECIPE_DURATION,
                    32.Of(protosDb.GetOrThrow<ProductProto>(Mafi.Base.Ids.Products.SteamSp)),
                    32.Of(protosDb.GetOrThrow<ProductProto>(Mafi.Base.Ids.Products.SteamDepleted)),
                    mechProduct,
                    MechPower.FromKw(144_000),
                    0.375.Percent(),
                    3.Percent(),
                    ImmutableArray.Create<AnimationParams>(AnimationParams.Loop(50.Percent())),
                    new MechPowerGeneratorFromProductProto.Gfx(
                        "Assets/Core/Buildings/PowerGenT3/MultistageTurbine.prefab",
                        "Assets/Base/Machines/PowerPlant/TurbineHP/TurbineHP_Sound.prefab",
                        registrator.GetCategoriesProtos(Mafi.Base.Ids.ToolbarCategories.Power_General), null)));

            // The inertia is read from turbine.MechPowerOutput on the proto returned by Add, so
            // this step can only run after registration. AddOrReplaceParam replaces any existing
            // parameter instead of stacking a second one.
            turbine.AddOrReplaceParam(new ShaftInertiaProtoParam(turbine.MechPowerOutput, 2.Seconds()));
        }


        // This is the only call site of the local function.
        addPrimaryTurbine();
    }

    /// <summary>
    /// Follows the same pattern as the turbine builder but inline, without a local function.
    /// </summary>
    public void addFusionGenerator(ProtoRegistrator registrator)
    {
        ProtosDb protosDb = registrator.PrototypesDb;
        ProductProto mechProduct = protosDb.GetOrThrow<ProductProto>(IdsCore.Products.MechanicalPower);
        // Electricity is the product this generator outputs.
        ProductProto electricity = protosDb.GetOrThrow<ProductProto>(IdsCore.Products.Electricity);
        // These layout rows are parsed below as the generator's footprint.
        var shape = new[] {
            "   [2][2][3][3][3][2][2][2][2][2][2]   ",
            "   [3][3][3][3][3][3][3][3][2][2][2]   ",
            "   [3][3][3][3][3][3][3][3][2][2][2]   ",
            "P|>[3][3][3][3][3][3][3][3][2][2][2]>|Q",
            "   [3][3][3][3][3][3][3][3][2][2][2]   ",
            "   [3][3][3][3][3][3][3][3][2][2][2]   ",
            "   [2][2][2][2][2][2][2][2][2][2][2]   "
        };

        // The string setup uses the same CreateStr and Loc.Str pattern as the turbine, keyed on
        // this entity id.
        var entityId = Ids.Machines.PowerGeneratorT3;
        var strings = Proto.CreateStr(
            entityId,
            "Power generator (mega)",
            Loc.Str("Fusion generator T3 desc",
                "High-capacity generator for fusion mechanical power, converting up to 1.11 GW mech to 1 GW electric with 90% efficiency.",
                "Advanced generator for endgame power systems."));
        var parser = registrator.LayoutParser.SomeOption();
        Lyst<KeyValuePair<char, int>> extraCustomTokens = new();
        // Here 'X' is mapped to 2, unlike the turbine's 3.
        extraCustomTokens.Add(Make.Kvp('X', 2));

        // The generator takes up to 72,000 kW of mechanical power and outputs up to 62,500 kW of
        // electricity. The minimum-scale argument works out to OUTPUT_SCALE_MIN − 10% = 25% − 10%
        // = 15%.
        var generator = protosDb.Add(
            new ElectricityGeneratorFromMechPowerProto(
                entityId,
                strings,
                parser.Value.ParseLayoutOrThrow(new (
                            requirementsCheckOverride: null,
                            customTokens: null,
                            digUnderBuildingsRequiredToBuild: false,
                            unreachableCellIdOverride: null,
                            systemTags: null,
                            standardResolver: null,
                            stackingHeightResolver: null,
                            maxGenericLayoutSizeOverride: null,
                            layoutBufferOverride: null,
                            extraCustomTokens: extraCustomTokens,
                            optionalTile: false,
                            layoutElevationOverride: null,
                            resolverForSpecialTokensOverride: null),
                        shape),

                    Costs.Machines.PowerGeneratorT3.MapToEntityCosts(registrator),
                    mechProduct,
                    MechPower.FromKw(72_000),
                    electricity,
                    Electricity.FromKw(62_500),
                    5,
                    OUTPUT_SCALE_MIN - 10.Percent(),
                    ImmutableArray.Create<AnimationParams>(AnimationParams.Loop(50.Percent())),
                    new ElectricityGeneratorFromMechPowerProto.Gfx(
                        "Assets/Core/Buildings/PowerGenT3/PowerGeneratorT3.prefab",
                        "Assets/Base/Machines/PowerPlant/GeneratorT2/GeneratorT2Sound.prefab",
                        registrator.GetCategoriesProtos(Mafi.Base.Ids.ToolbarCategories.Power_General), null)));

        // This mirrors the turbine's inertia step but is keyed on InputMechPower, since the
        // generator consumes mechanical power rather than producing it. It must follow Add for the
        // same reason as the turbine's.
        generator.AddOrReplaceParam(new ShaftInertiaProtoParam(generator.InputMechPower, 2.Seconds()));
    }
}
