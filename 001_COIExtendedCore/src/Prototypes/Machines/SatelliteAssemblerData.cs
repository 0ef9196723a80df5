/*
 * Registers a satellite assembly machine and five recipes that run on it. The machine prototype is
 * built first, and the returned object is passed into every recipe builder, so the machine has to
 * exist before any recipe is started. Each recipe binds its inputs and its output to the lettered
 * ports in the layout grid. Inputs use A through F, and the single output always uses Z.
 */
using Mafi;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Entities.Animations;
using Mafi.Core.Factory.Machines;
using Mafi.Core.Mods;
using Mafi.Core.Products;
using Mafi.Localization;

namespace COIExtended.Core.Prototypes.Machines;

internal class SatelliteAssemblerData : IModData
{
    public void RegisterData(ProtoRegistrator registrator)
    {
        registerSatelliteAssembler(registrator);
    }

    private static void registerSatelliteAssembler(ProtoRegistrator registrator)
    {
        // There are six rows, each opening with a lettered port from A to F on the left. Only row
        // C also carries the Z port on its right edge, and every recipe below sends its one output
        // there. Recipes refer to these letters by name, so renaming a letter here means changing
        // the matching AddInput or AddOutput calls too.
        string[] layout = [
            "A#>[3][3][4][4][3][3]   ",
        "B#>[3][3][4][4][3][3]   ",
        "C#>[3][3][4][4][3][3]>#Z",
        "D#>[3][3][4][4][3][3]   ",
        "E#>[3][3][4][4][3][3]   ",
        "F#>[3][3][4][4][3][3]   "
        ];

        LocStr description = Loc.Str(
            "Satellite assembler desc",
            "Assembles solar satellites from thrusters, panels, batteries, and casings for orbital power beaming.",
            "Precision assembly for space-grade orbital hardware."
        );

        // The machine draws 2000 kW, which is 2 MW, while running. The prototype returned by
        // BuildAndAdd is the machine that each recipe below is tied to.
        MachineProto machine = registrator.MachineProtoBuilder
            .Start("Satellite assembler", Ids.Machines.SatelliteAssembler, "name of a machine")
            .Description(description)
            .SetCost(Core.Costs.Machines.SatelliteAssembler)
            .SetElectricityConsumption(2000.Kw())
            .SetCategories(Mafi.Base.Ids.ToolbarCategories.Production_General)
            .SetLayout(layout)
            .SetCustomIconPath("Assets/Core/Icons/SatelliteAssembler.png")
            .SetPrefabPath("Assets/Base/Machines/Assembly/AssemblyT5.prefab")
            .SetAnimationParams(AnimationParams.Loop())
            .SetMachineSound("Assets/Base/Machines/Electronics/SiliconReactor/SiliconReactorSound.prefab")
            .EnableSemiInstancedRendering()
            .BuildAndAdd();

        // Every recipe takes one satellite thruster on port A. This one leaves port E empty and
        // takes 2 battery packs on F. At 2 MW over 300 s, the machine spends 600 MJ per satellite.
        registrator.RecipeProtoBuilder
            .Start("Solar satellite assembly", Ids.Recipes.SolarSatelliteAssembly, machine)
            .AddInput(1, Ids.Products.SatelliteThruster, "A")
            .AddInput(6, Mafi.Base.Ids.Products.SolarCell, "B")
            .AddInput(4, Ids.Products.CathodeNMC, "C")
            .AddInput(6, Mafi.Base.Ids.Products.Aluminum, "D")
            .AddInput(2, Ids.Products.BatteryPackLithium, "F")
            .SetDuration(300.Seconds())
            .AddOutput(1, Ids.Products.SolarSatellite, "Z")
            .BuildAndAdd();

        // This is the only recipe that fills all six ports from A to F. It uses 12 mono solar
        // cells and twice the battery packs of the basic recipe. At 480 s it costs 960 MJ of
        // electricity per satellite.
        registrator.RecipeProtoBuilder
            .Start("High-Nickel solar satellite assembly", Ids.Recipes.SolarSatelliteHighNiAssembly, machine)
            .AddInput(1, Ids.Products.SatelliteThruster, "A")
            .AddInput(12, Mafi.Base.Ids.Products.SolarCellMono, "B")
            .AddInput(4, Ids.Products.CathodeHighNi, "C")
            .AddInput(10, Mafi.Base.Ids.Products.Aluminum, "D")
            .AddInput(4, Ids.Products.MnSteelIngot, "E")
            .AddInput(4, Ids.Products.BatteryPackLithium, "F")
            .SetDuration(480.Seconds())
            .AddOutput(1, Ids.Products.SolarSatelliteHighNi, "Z")
            .BuildAndAdd();

        // Microchips go on port C and the high-nickel cathode moves to port D, while port F stays
        // empty; at 420 s this uses 840 MJ per satellite.
        registrator.RecipeProtoBuilder
            .Start("Supercomputer satellite assembly", Ids.Recipes.SupercomputerSatelliteAssembly, machine)
            .AddInput(1, Ids.Products.SatelliteThruster, "A")
            .AddInput(6, Mafi.Base.Ids.Products.SolarCellMono, "B")
            .AddInput(8, Mafi.Base.Ids.Products.Microchips, "C")
            .AddInput(4, Ids.Products.CathodeHighNi, "D")
            .AddInput(4, Ids.Products.MnSteelIngot, "E")
            .SetDuration(420.Seconds())
            .AddOutput(1, Ids.Products.SupercomputerSatellite, "Z")
            .BuildAndAdd();

        // The inputs match the relay recipe below exactly; the two differ only in product, recipe
        // id and duration (360 s here, or 720 MJ at 2 MW).
        registrator.RecipeProtoBuilder
            .Start("Communications satellite assembly", Ids.Recipes.CommsSatelliteAssembly, machine)
            .AddInput(1, Ids.Products.SatelliteThruster, "A")
            .AddInput(4, Mafi.Base.Ids.Products.SolarCellMono, "B")
            .AddInput(6, Mafi.Base.Ids.Products.Electronics4, "C")
            .AddInput(4, Ids.Products.AlnicoIngot, "D")
            .SetDuration(360.Seconds())
            .AddOutput(1, Ids.Products.CommsSatellite, "Z")
            .BuildAndAdd();

        // This shares the communications recipe's inputs but finishes 60 s sooner, so at 2 MW it
        // spends 600 MJ instead of 720 MJ per satellite.
        registrator.RecipeProtoBuilder
            .Start("Relay satellite assembly", Ids.Recipes.RelaySatelliteAssembly, machine)
            .AddInput(1, Ids.Products.SatelliteThruster, "A")
            .AddInput(4, Mafi.Base.Ids.Products.SolarCellMono, "B")
            .AddInput(6, Mafi.Base.Ids.Products.Electronics4, "C")
            .AddInput(4, Ids.Products.AlnicoIngot, "D")
            .SetDuration(300.Seconds())
            .AddOutput(1, Ids.Products.RelaySatellite, "Z")
            .BuildAndAdd();
    }
}
