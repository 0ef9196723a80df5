/*
 * Registers synfuel content: a generator that burns synfuel liquid into electricity, and
 * waste-incineration recipes that add synfuel gas to the base game's incineration plant. The
 * generator is built by hand as an ElectricityGeneratorFromProductProto from a parsed layout,
 * mapped costs and looked-up products. The recipes go through the recipe builder. Both paths fetch
 * existing prototypes with GetOrThrow, so those ids must already be registered when RegisterData
 * reaches each step.
 */
using Mafi;
using Mafi.Base;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core;
using Mafi.Core.Entities;
using Mafi.Core.Entities.Animations;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Factory.Machines;
using Mafi.Core.Factory.Recipes;
using Mafi.Core.Mods;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;

using static Mafi.Core.Prototypes.Proto;

using ElectricityGeneratorFromProductProto = Mafi.Base.Prototypes.Machines.PowerGenerators.ElectricityGeneratorFromProductProto;

namespace COIExtended.Core.Prototypes.Machines;

internal partial class SynfuelData : IModData
{
    public void RegisterData(ProtoRegistrator registrator)
    {
        AddSynfuelRefiner(registrator);
        AddSynfuelGenerator(registrator);
        AddSynfuelGeneralRecipes(registrator);
    }

    private void AddSynfuelGenerator(ProtoRegistrator registrator)
    {
        // Both lookups throw instead of returning null if the id is not yet registered, so a
        // missing product stops registration here rather than producing a broken generator.
        var electricity = registrator.PrototypesDb.GetOrThrow<ProductProto>(IdsCore.Products.Electricity);
        var synfuel = registrator.PrototypesDb.GetOrThrow<ProductProto>(Ids.Products.SynfuelLiquid);

        Str strings = CreateStr(
            Ids.Machines.SynfuelGenerator,
            "Synfuel Generator",
            "The Synfuel Generator harnesses synfuel liquid to produce a robust 12 MW of electricity, outperforming traditional fuel-based generators. "
            + "It consumes synfuel efficiently, generating minimal exhaust, and integrates seamlessly into power grids via a compact layout. "
            + "This high-output generator elevates factory energy systems, ideal for scaling complex operations."
        );

        // The layout is parsed directly because the prototype is constructed by hand rather than
        // through a machine builder. The bottom row holds the two lettered ports, F and S.
        EntityLayout generatorLayout = registrator.LayoutParser.ParseLayoutOrThrow(
        [
            "[3][3][3][3][4][4][4][4]",
            "[3][3][3][3][4][4][4][4]",
            "[3][3][3][3][4][4][4][4]",
            "F@^               v@S   ",
        ]);

        // The constructor takes EntityCosts directly, so the cost definition is converted here
        // against the registrator.
        EntityCosts cost = Costs.Machines.SynfuelGenerator.MapToEntityCosts(registrator);

        // Each fuel entry is 6 synfuel liquid paired with 2 exhaust, and 20 s is passed as the
        // duration argument alongside the 12 MW output. The animation loops at 150% speed.
        registrator.PrototypesDb.Add(new ElectricityGeneratorFromProductProto(
            Ids.Machines.SynfuelGenerator,
            strings,
            generatorLayout,
            cost,
            12.Mw(),
            10,
            synfuel.WithQuantity(6),
            registrator.PrototypesDb.GetOrThrow<ProductProto>(Mafi.Base.Ids.Products.Exhaust).WithQuantity(2),
            electricity,
            4,
            20.Seconds(),
            DestroyReason.Refund,
            ImmutableArray.Create(AnimationParams.Loop(150.Percent())),
            new ElectricityGeneratorFromProductProto.Gfx("Assets/Machines/SynfuelGenerator.prefab",
                ImmutableArray.Empty,
                "Assets/Base/Machines/PowerPlant/CombustionEngine/CombustionEngine_Sound.prefab",
                registrator.GetCategoriesProtos(Mafi.Base.Ids.ToolbarCategories.Power_General),
                "Assets/Icons/SynfuelGenerator.png",
                true)));
    }

    private void AddSynfuelGeneralRecipes(ProtoRegistrator registrator)
    {
        ProtosDb prototypesDb = registrator.PrototypesDb;

        // This makes the base incineration plant a hard dependency, since the recipes below can
        // only be added once that machine exists.
        MachineProto incinerationPlant = prototypesDb.GetOrThrow<MachineProto>(Mafi.Base.Ids.Machines.IncinerationPlant);
        // One duration is shared by both recipe variants, so changing it retimes both at once.
        Duration WASTE_BURNING_TIME = 60.Seconds();

        // This local helper captures registrator, the plant and the shared duration. Pressed waste
        // takes 48 units per 60 s cycle against 144 for loose waste, a 3:1 ratio, while fuel,
        // water and outputs stay the same: 72 exhaust and 18 high-pressure steam.
        void AddSynRecipeWaste(RecipeProto.ID recipeId, ProductProto.ID fuelId, bool isPressedWaste)
        {
            registrator.RecipeProtoBuilder
                .Start("Waste incineration", recipeId, incinerationPlant)
                .AddInput(isPressedWaste ? 48 : 144, isPressedWaste ? Mafi.Base.Ids.Products.WastePressed : Mafi.Base.Ids.Products.Waste, "*")
                .AddInput(2, fuelId, "C")
                .AddInput(18, Mafi.Base.Ids.Products.Water, "D")
                .SetDuration(WASTE_BURNING_TIME)
                .AddOutput(72, Mafi.Base.Ids.Products.Exhaust, "Y")
                .AddOutput(18, Mafi.Base.Ids.Products.SteamHi, "X")
                .BuildAndAdd();
        }

        // Both variants burn synfuel gas and differ only in the waste form and recipe id.
        AddSynRecipeWaste(Ids.Recipes.IncineratingWasteSyngas, Ids.Products.SynfuelGas, false);
        AddSynRecipeWaste(Ids.Recipes.IncineratingWastePressedSyngas, Ids.Products.SynfuelGas, true);
    }
}
