/*
 * Registers a tier-4 maintenance depot by constructing its prototype directly and adding it to
 * PrototypesDb, then adds six recipes bound to that prototype. Every recipe consumes 3
 * MechanicalPartsT2 and 2 Electronics4 per 20-second cycle. Each outputs one lower-tier
 * maintenance product: 240 MaintenanceT3, 480 MaintenanceT2 or 960 MaintenanceT1. Every one of
 * those has a recycling twin with identical inputs that also outputs 8 Recyclables. The depot must
 * be added first, because every recipe builder is started with the proto returned by that Add
 * call.
 */
namespace COIExtended.Core.Prototypes.Machines;

using Base = Mafi.Base;
using Ids = COIExtended.Core.Ids;
using Costs = COIExtended.Core.Costs;

using Mafi;
using Mafi.Base;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core;
using Mafi.Core.Entities;
using Mafi.Core.Entities.Animations;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Factory.Machines;
using Mafi.Core.Maintenance;
using Mafi.Core.Mods;
using Mafi.Core.Prototypes;
using Mafi.Core.Products;
using Mafi.Localization;

/// <summary>
/// Data module that registers new maintenance depot prototypes.
/// </summary>
public class ExtraMaintenanceDepotsData : IModData {
    /// <inheritdoc/>
    public void RegisterData(ProtoRegistrator registrator) {
        // The localization key is built from the T1 depot's id plus "__desc", so this description
        // is looked up under the same key as the T1 depot's description rather than a key of its
        // own.
        LocStr descT4 = Loc.Str(Base.Ids.Buildings.MaintenanceDepotT1.ToString() + "__desc",
            "Converts products into maintenance which is distributed to all machines," +
            " buildings, and vehicles that need it. Important as if there is not enough" +
            " maintenance, vehicles and machines can break down temporarily.",
            "description of a maintenance depot");

        // The building has one looping animation, played at 60 percent speed.
        ImmutableArray<AnimationParams> animBuilding =
            ImmutableArray.Create<AnimationParams>(new LoopAnimationParams(60.Percent(), false));
        // The depot is built with the constructor instead of a builder, and the proto returned by
        // Add is kept so the recipes below can reference it. The layout has seven rows. Its ports
        // sit on the outer edges of the second and third rows, and the last row is narrower than
        // the rest. Cost is mapped to entity costs through the registrator. The graphics use no
        // particles or emissions and a zero offset, and they reuse the T1 depot's sound prefab.
        MaintenanceDepotProto maintenanceDepotProto =
            registrator.PrototypesDb.Add<MaintenanceDepotProto>(
                new MaintenanceDepotProto(id: Ids.Buildings.MaintenanceDepotT4,
                    strings: Proto.CreateStr(Ids.Buildings.MaintenanceDepotT4,
                        "Maintenance depot IV", descT4),
                    layout: registrator.LayoutParser.ParseLayoutOrThrow(
                        "   [3][4][4][4][4][3]   ",
                        "X~<[3][4][4][4][4][3]<#C",
                        "B#>[3][4][4][4][4][3]<#D",
                        "   [3][4][4][4][4][3]   ",
                        "   [3][4][4][4][4][3]   ",
                        "   [3][4][4][4][4][3]   ",
                        "         [3][3][3][3]   "
                    ),
                    cost: Costs.Buildings.MaintenanceDepotT4.MapToEntityCosts(registrator),
                    consumedPower: 1200.Kw(),
                    cycleTime: new Quantity(1820),
                    animParams: animBuilding,
                    gfx:new MachineProto.Gfx(
                        "Assets/Core/Buildings/MaintenanceDepotT4/MaintenanceDepotT4.prefab",
                        registrator.GetCategoriesProtos(Base.Ids.ToolbarCategories.Production_Maintenance),
                        RelTile3f.Zero,
                        "Assets/Core/Icons/MaintenanceDepotT4.png",
                        ImmutableArray<ParticlesParams>.Empty,
                        ImmutableArray<EmissionParams>.Empty,
                        "Assets/Base/Buildings/Maintenance/T1/MaintenanceDepotT1Sound.prefab"
                    )),
                overrideExistingProtoConcreteness: false);

        // The nested static calls read from the inside out. First Start and
        // SetProductsDestroyReason run, then AddInput of 3 MechanicalPartsT2 and 2 Electronics4,
        // then SetDuration of 20 seconds, and finally AddOutput of 240 MaintenanceT3 before
        // BuildAndAdd. At three cycles a minute this is 9 parts and 6 electronics in and 720
        // maintenance out.
        RecipeProtoBuilderExtensions.AddOutput(RecipeProtoBuilderExtensions.AddInput(RecipeProtoBuilderExtensions.AddInput(
                                                        registrator.RecipeProtoBuilder.Start("Maintenance IV red", Ids.Recipes.MaintenanceT4Red, maintenanceDepotProto)
                                                        .SetProductsDestroyReason(DestroyReason.Produced)
                                                        ,3,Ids.Products.MechanicalPartsT2, "*"), 2, Base.Ids.Products.Electronics4, "*")
                                                        .SetDuration(20.Seconds())
                                                        , 240, Base.Ids.Products.MaintenanceT3, "*").BuildAndAdd();

        // This recipe matches the red one above, with one more AddOutput wrapped outermost. That
        // call adds 8 Recyclables per 20-second cycle alongside the 240 MaintenanceT3.
        RecipeProtoBuilderExtensions.AddOutput(RecipeProtoBuilderExtensions.AddOutput(RecipeProtoBuilderExtensions.AddInput(RecipeProtoBuilderExtensions.AddInput(
                                                                                                                                registrator.RecipeProtoBuilder.Start("Maintenance IV red recycling", Ids.Recipes.MaintenanceT4RedRecycling, maintenanceDepotProto)
                                                                                                                                .SetProductsDestroyReason(DestroyReason.Produced)
                                                                                                                                ,3,Ids.Products.MechanicalPartsT2, "*"), 2, Base.Ids.Products.Electronics4, "*")
                                                                                                                                .SetDuration(20.Seconds())
                                                                                                                                , 240, Base.Ids.Products.MaintenanceT3, "*")
                                                                                                                                ,8, Base.Ids.Products.Recyclables, "*").BuildAndAdd();

        // The yellow recipe uses the same inputs and duration but outputs 480 MaintenanceT2, twice
        // the red recipe's count.
        RecipeProtoBuilderExtensions.AddOutput(RecipeProtoBuilderExtensions.AddInput(RecipeProtoBuilderExtensions.AddInput(
                                                        registrator.RecipeProtoBuilder.Start("Maintenance IV yellow", Ids.Recipes.MaintenanceT4Yellow, maintenanceDepotProto)
                                                        .SetProductsDestroyReason(DestroyReason.Produced)
                                                        ,3,Ids.Products.MechanicalPartsT2, "*"), 2, Base.Ids.Products.Electronics4, "*")
                                                        .SetDuration(20.Seconds())
                                                        , 480, Base.Ids.Products.MaintenanceT2, "*").BuildAndAdd();

        // This is the yellow recipe plus 8 Recyclables per cycle, built by the same extra outer
        // AddOutput as the red recycling variant.
        RecipeProtoBuilderExtensions.AddOutput(RecipeProtoBuilderExtensions.AddOutput(RecipeProtoBuilderExtensions.AddInput(RecipeProtoBuilderExtensions.AddInput(
                                                                                                                                registrator.RecipeProtoBuilder.Start("Maintenance IV yellow recycling", Ids.Recipes.MaintenanceT4YellowRecycling, maintenanceDepotProto)
                                                                                                                                .SetProductsDestroyReason(DestroyReason.Produced)
                                                                                                                                ,3,Ids.Products.MechanicalPartsT2, "*"), 2, Base.Ids.Products.Electronics4, "*")
                                                                                                                                .SetDuration(20.Seconds())
                                                                                                                                , 480, Base.Ids.Products.MaintenanceT2, "*")
                                                                                                                                ,8, Base.Ids.Products.Recyclables, "*").BuildAndAdd();

        // The white recipe uses the same inputs and duration and outputs 960 MaintenanceT1,
        // doubling the yellow count again.
        RecipeProtoBuilderExtensions.AddOutput(RecipeProtoBuilderExtensions.AddInput(RecipeProtoBuilderExtensions.AddInput(
                                                        registrator.RecipeProtoBuilder.Start("Maintenance IV white", Ids.Recipes.MaintenanceT4White, maintenanceDepotProto)
                                                        .SetProductsDestroyReason(DestroyReason.Produced)
                                                        ,3,Ids.Products.MechanicalPartsT2, "*"), 2, Base.Ids.Products.Electronics4, "*")
                                                        .SetDuration(20.Seconds())
                                                        , 960, Base.Ids.Products.MaintenanceT1, "*").BuildAndAdd();

        // This is the last of the six recipes: the white recipe with 8 Recyclables added per
        // cycle. Each of the six uses its own recipe id under the same depot.
        RecipeProtoBuilderExtensions.AddOutput(RecipeProtoBuilderExtensions.AddOutput(RecipeProtoBuilderExtensions.AddInput(RecipeProtoBuilderExtensions.AddInput(
                                                                                                                                registrator.RecipeProtoBuilder.Start("Maintenance IV white recycling", Ids.Recipes.MaintenanceT4WhiteRecycling, maintenanceDepotProto)
                                                                                                                                .SetProductsDestroyReason(DestroyReason.Produced)
                                                                                                                                ,3,Ids.Products.MechanicalPartsT2, "*"), 2, Base.Ids.Products.Electronics4, "*")
                                                                                                                                .SetDuration(20.Seconds())
                                                                                                                                , 960, Base.Ids.Products.MaintenanceT1, "*")
                                                                                                                                ,8, Base.Ids.Products.Recyclables, "*").BuildAndAdd();
    }
}
