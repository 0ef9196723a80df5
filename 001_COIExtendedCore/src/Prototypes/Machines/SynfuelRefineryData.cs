using Mafi;
using Mafi.Core.Factory.Machines;
using Mafi.Core.Mods;

namespace COIExtended.Core.Prototypes.Machines;

internal partial class SynfuelData
{
    /// <summary>
    /// Registers the synfuel refinery and its two recipes. Both take crude oil on A, hydrogen on B
    /// and high pressure steam on C; the liquid recipe gives synfuel liquid on X and sour water on
    /// Y, the gas recipe synfuel gas on X and fuel gas on Z. The synfuel recipes are the only
    /// source of both synfuels, which the generator, boiler, locomotive and vehicles burn.
    /// </summary>
    private void AddSynfuelRefiner(ProtoRegistrator registrator)
    {
        MachineProto refinery = registrator.MachineProtoBuilder
            .Start("Synfuel refinery", Ids.Machines.SynfuelRefinery, "name of a machine")
            .Description("Converts crude oil, hydrogen and steam into synfuel liquid or gas, with sour water and fuel gas as byproducts.",
                "short description of a machine")
            .SetCost(Costs.Machines.SynfuelRefinery)
            .SetElectricityConsumption(2.Mw())
            .SetCategories(Mafi.Base.Ids.ToolbarCategories.Oil_Distillation)
            .SetLayout(
                "   [3][4][4][4][4][3]   ",
                "A@>[3][4][6][6][4][3]>@X",
                "B@>[3][4][6][6][4][3]>@Y",
                "C@>[3][4][4][4][4][3]>@Z")
            .SetPrefabPath("Assets/Machines/SynfuelRefinery.prefab")
            .SetCustomIconPath("Assets/Icons/SynfuelRefinery.png")
            .BuildAndAdd();

        registrator.RecipeProtoBuilder.Start("Synfuel liquid refining", Ids.Recipes.SynfuelLiquidRefining, refinery)
            .AddInput(12, Mafi.Base.Ids.Products.Oil, "A")
            .AddInput(4, Mafi.Base.Ids.Products.Hydrogen, "B")
            .AddInput(4, Mafi.Base.Ids.Products.SteamHi, "C")
            .SetDuration(20.Seconds())
            .AddOutput(12, Ids.Products.SynfuelLiquid, "X")
            .AddOutput(4, Mafi.Base.Ids.Products.SourWater, "Y")
            .BuildAndAdd();

        registrator.RecipeProtoBuilder.Start("Synfuel gas refining", Ids.Recipes.SynfuelGasRefining, refinery)
            .AddInput(12, Mafi.Base.Ids.Products.Oil, "A")
            .AddInput(6, Mafi.Base.Ids.Products.Hydrogen, "B")
            .AddInput(4, Mafi.Base.Ids.Products.SteamHi, "C")
            .SetDuration(20.Seconds())
            .AddOutput(16, Ids.Products.SynfuelGas, "X")
            .AddOutput(4, Mafi.Base.Ids.Products.FuelGas, "Z")
            .BuildAndAdd();
    }
}
