/*
 * Registers two electrically powered machines, each followed by the recipes it runs. The separator
 * extracts lithium eluate from concentrated brine. The coater turns lithium carbonate, precursor
 * mix and aluminum foil into cathode material and slag. RegisterData calls the two private
 * helpers, and each helper builds its machine first, then hands the returned prototype to its
 * recipe builders. Port letters in each layout must match the letters its recipes use.
 */
using Mafi;
using Mafi.Base;
using Mafi.Core.Entities.Animations;
using Mafi.Core.Factory.Machines;
using Mafi.Core.Mods;
using Mafi.Localization;

namespace COIExtended.Core.Prototypes.Machines;

using Base = Mafi.Base;

internal class ElectrodeMachinesData : IModData
{
    public void RegisterData(ProtoRegistrator registrator)
    {
        registerElectrodeSeparator(registrator);
        registerElectrodeCoater(registrator);
    }

    private static void registerElectrodeSeparator(ProtoRegistrator registrator)
    {
        // Ports A and B on the left feed concentrated brine and hydrogen chloride. X and Y on the
        // right carry spent brine and lithium eluate, matching the recipe below.
        string[] layout = new string[]
        {
            "   [3][3][3][3][3][3][3][3]>@X",
            "A@>[3][3][3][3][3][3][3][3]   ",
            "   [3][3][3][3][3][3][3][3]   ",
            "B@>[3][3][3][3][3][3][3][3]   ",
            "   [3][3][3][3][3][3][3][3]>@Y"
        };
        
        // The description is built as a localized string through Loc.Str and passed to Description
        // as one value. The other machines here pass the text and its comment directly instead.
        var descr = Loc.Str(Base.Ids.Machines.Electrolyzer.ToString() + "__desc", 
            "Selectively isolates valuable ions from solutions using electric fields and specialized membranes, " +
            "enabling precise extraction without full decomposition.",
            "description of a machine");

        var electrodeSeparator = registrator.MachineProtoBuilder
            .Start("Electrode separator", Ids.Machines.ElectrodeSeparator, "name of a machine")
            .Description(descr)
            .SetCost(Costs.Machines.ElectrodeSeparator)
            .SetElectricityConsumption(1500.Kw())
            .SetCategories(Base.Ids.ToolbarCategories.Production_General)
            .SetLayout(layout)
            .SetPrefabPath("Assets/Base/Machines/Water/ElectrolyzerT2.prefab")
            .DisableBoost()
            .SetCustomIconPath("Assets/Core/Icons/ElectrodeSeparator.png")
            .EnableInstancedRendering()
            .BuildAndAdd();
        
        // Each 60-second cycle takes 24 concentrated brine and 6 hydrogen chloride and returns 3
        // lithium eluate plus 21 spent brine, so 30 input units become 24 output units.
        registrator.RecipeProtoBuilder.Start("Electrode separator recipe", Ids.Recipes.LithiumEluateProduction, electrodeSeparator)
            .AddInput(24, Ids.Products.BrineConcentrated, "A")
            .AddInput(6, Ids.Products.HydrogenChloride, "B")
            .SetDuration(60.Seconds())
            .AddOutput(3, Ids.Products.LithiumEluate, "Y")
            .AddOutput(21, Ids.Products.BrineSpent, "X")
            .BuildAndAdd();
    }

    private static void registerElectrodeCoater(ProtoRegistrator registrator)
    {
        // The coater has three inputs, A, B and C, and two outputs, Y for cathode material and Z
        // for slag. Renaming a port letter requires the matching change in both recipes below.
        var electrodeCoater = registrator.MachineProtoBuilder
            .Start("Electrode coater", Ids.Machines.ElectrodeCoater, "name of a machine")
            .Description("Coats lithium cathode slurry onto foil sheets for battery production.", "Precision coating for high-density electrodes.")
            .SetCost(Costs.Machines.ElectrodeCoater)
            .SetElectricityConsumption(1500.Kw())
            .SetCategories(Base.Ids.ToolbarCategories.Production_General)
            .SetLayout(
                "   [3][4][4][3]   ",
                "A~>[3][4][3][3]>~Z",
                "B~>[3][4][3][3]>#Y",
                "C#>[3][4][4][3]   ")
            .SetAnimationParams(AnimationParams.Loop())
            .SetCustomIconPath("Assets/Core/Icons/ElectrodeCoater.png")
            .SetPrefabPath("Assets/Base/Machines/Electronics/SiliconReactor.prefab")
            .SetMachineSound("Assets/Base/Machines/Electronics/SiliconReactor/SiliconReactorSound.prefab")
            .EnableSemiInstancedRendering()
            .BuildAndAdd();

        // NMC coating turns 10 lithium carbonate, 18 precursor mix and 4 foil per 60 seconds into
        // 24 cathode and 8 slag, at a 130% power multiplier.
        registrator.RecipeProtoBuilder.Start("NMC Cathode Coating", Ids.Recipes.NMCCathodeCoating, electrodeCoater)
            .AddInput(10, Ids.Products.LithiumCarbonate, "A")
            .AddInput(18, Ids.Products.NMCPrecursorMix, "B")
            .AddInput(4, Ids.Products.AluminumFoil, "C")
            .SetDuration(60.Seconds())
            .SetPowerMultiplier(130.Percent())
            .AddOutput(24, Ids.Products.CathodeNMC, "Y")
            .AddOutput(8, Base.Ids.Products.Slag, "Z")
            .BuildAndAdd();

        // High-Ni coating uses 2 less lithium carbonate and 2 more precursor mix than the NMC
        // recipe. It yields 26 cathode and 6 slag, with a higher 150% power multiplier.
        registrator.RecipeProtoBuilder.Start("High-Ni Cathode Coating", Ids.Recipes.HighNiCathodeCoating, electrodeCoater)
            .AddInput(8, Ids.Products.LithiumCarbonate, "A")
            .AddInput(20, Ids.Products.NMCPrecursorMix, "B")
            .AddInput(4, Ids.Products.AluminumFoil, "C")
            .SetDuration(60.Seconds())
            .SetPowerMultiplier(150.Percent())
            .AddOutput(26, Ids.Products.CathodeHighNi, "Y")
            .AddOutput(6, Base.Ids.Products.Slag, "Z")
            .BuildAndAdd();
    }
}
