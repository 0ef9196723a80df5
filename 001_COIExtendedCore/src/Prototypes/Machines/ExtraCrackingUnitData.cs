/*
 * Registers a second-tier cracking machine and its recipes, then adds recipes to three machines
 * from the base game and makes the base cracker upgrade to the new one. Every recipe uses the same
 * builder chain: a name, an id and the owning machine, then inputs, duration and outputs, then
 * BuildAndAdd. The new machine is built first because each of its recipes takes the returned
 * prototype as its owner. Most durations derive from the shared 10-second DURATION in
 * ExtraDistillationData, so changing that value rescales nearly every recipe here.
 */
using Mafi;
using Mafi.Base;
using Mafi.Core.Entities.Animations;
using Mafi.Core.Factory.Machines;
using Mafi.Core.Factory.Recipes;
using Mafi.Core.Mods;
using Mafi.Core.Prototypes;

namespace COIExtended.Core.Prototypes.Machines
{
    /// <summary>
    /// Holds no state of its own; all its effect is what RegisterData adds to the registrator.
    /// </summary>
    internal class ExtraCrackingUnitData : IModData
    {
        /// <summary>
        /// Order matters here: crackerT2 is created, then its recipes are added, then base machines
        /// are looked up by id and given extra recipes, which expects those base prototypes to be
        /// in PrototypesDb already.
        /// </summary>
        public void RegisterData(ProtoRegistrator registrator)
        {
            // In the layout, A and B are input ports with arrows pointing into the machine, and X
            // and Y are output ports on the right and bottom. Recipes below name X and Y for their
            // outputs, so renaming a port letter here means updating them.
            MachineProto crackerT2
                = registrator.MachineProtoBuilder.Start("Cracking unit II", Ids.Machines.HydroCrackerT2, "name of a machine")
                    .Description("Cracking Unit II converts heavy oil, medium oil, naphtha, diesel, or fuel gas into lighter, more versatile fuels like diesel, naphtha, or light oil using hydrogen or steam. It processes inputs rapidly, producing valuable byproducts like fuel gas or water to balance resource demands.", "short description of a machine")
                    .SetCost(Costs.Machines.HydroCrackerT2)
                    .SetElectricityConsumption(240.Kw())
                    .SetCategories(new[] { Mafi.Base.Ids.ToolbarCategories.Oil_Distillation })
                    .SetLayout(
                        "   [2][5][5][5][5][6][6][4][2]   ",
                        "   [2][8][8][8][8][6][7][7][7]   ",
                        "A@>[2][8][8][8][8][8][7][7][7]>@X",
                        "   [2][2][8][8][8][6][7][7][7]   ",
                        "         [1][6][3][3][3][3]      ",
                        "         [1][2][2][2][2][2]      ",
                        "         B@^         v@Y         "
                    )
                    .SetPrefabPath("Assets/Base/Machines/Oil/HydroCracker.prefab")
                    .SetCustomIconPath("Assets/Unity/Generated/Icons/LayoutEntity/HydroCrackerT1.png")
                    .SetMachineSound("Assets/Base/Machines/Oil/HydroCracker/HydroCrackerSound.prefab")
                    .SetAnimationParams(AnimationParams.Loop(80.Percent()))
                    .EnableSemiInstancedRendering()
                    .BuildAndAdd();

            // Every 10 s, 8 heavy oil and 3 hydrogen become 12 diesel and 2 fuel gas. The hydrogen
            // input gives "*" as its port, while heavy oil gives no port.
            registrator.RecipeProtoBuilder
                .Start("HeavyOil cracking II", Ids.Recipes.HeavyOilCrackingT2, crackerT2)
                // Hydrogen
                .AddInput(8, Mafi.Base.Ids.Products.HeavyOil)
                .AddInput(3, Mafi.Base.Ids.Products.Hydrogen, "*")
                .SetDuration(ExtraDistillationData.DURATION)
                .AddOutput(12, Mafi.Base.Ids.Products.Diesel, "X")
                .AddOutput(2, Mafi.Base.Ids.Products.FuelGas, "Y")
                .BuildAndAdd();

            // Same inputs and duration as the recipe above, but it yields naphtha instead of
            // diesel; the two have different ids.
            registrator.RecipeProtoBuilder
                .Start("HeavyOil cracking II", Ids.Recipes.HeavyOilCrackingToNaphthaT2, crackerT2)
                .AddInput(8, Mafi.Base.Ids.Products.HeavyOil)
                .AddInput(3, Mafi.Base.Ids.Products.Hydrogen)
                .SetDuration(ExtraDistillationData.DURATION)
                .AddOutput(12, Mafi.Base.Ids.Products.Naphtha, "X")
                .AddOutput(2, Mafi.Base.Ids.Products.FuelGas, "Y")
                .BuildAndAdd();

            // Each 10 s cycle turns 8 naphtha and 3 hydrogen into 8 diesel plus 2 fuel gas.
            registrator.RecipeProtoBuilder
                .Start("Naphtha reforming II", Ids.Recipes.NaphthaReformingT2, crackerT2)
                // Hydrogen
                .AddInput(8, Mafi.Base.Ids.Products.Naphtha, "*")
                .AddInput(3, Mafi.Base.Ids.Products.Hydrogen)
                .SetDuration(ExtraDistillationData.DURATION)
                .AddOutput(8, Mafi.Base.Ids.Products.Diesel, "X")
                .AddOutput(2, Mafi.Base.Ids.Products.FuelGas, "Y")
                .BuildAndAdd();


            // Each 10 s cycle turns 8 diesel and 1 high-pressure steam into 6 naphtha and 2 fuel
            // gas.
            registrator.RecipeProtoBuilder
                .Start("Diesel reforming II", Ids.Recipes.DieselReformingT2, crackerT2)
                // Steam
                .AddInput(8, Mafi.Base.Ids.Products.Diesel, "*")
                .AddInput(1, Mafi.Base.Ids.Products.SteamHi)
                .SetDuration(ExtraDistillationData.DURATION)
                .AddOutput(6, Mafi.Base.Ids.Products.Naphtha, "X")
                .AddOutput(2, Mafi.Base.Ids.Products.FuelGas, "Y")
                .BuildAndAdd();

            // Super-steam version of the recipe above: amounts and duration are doubled but steam
            // stays at 1, so diesel still flows at 0.8 per second while steam drops from 0.1 to
            // 0.05 per second.
            registrator.RecipeProtoBuilder
                .Start("Diesel reforming II Sp", Ids.Recipes.DieselReformingT2Sp, crackerT2)
                .AddInput(16, Mafi.Base.Ids.Products.Diesel, "*")
                .AddInput(1, Mafi.Base.Ids.Products.SteamSp)
                .SetDuration(ExtraDistillationData.DURATION * 2)
                .AddOutput(12, Mafi.Base.Ids.Products.Naphtha, "X")
                .AddOutput(4, Mafi.Base.Ids.Products.FuelGas, "Y")
                .BuildAndAdd();

            // The duration is 30 seconds halved, so 15 s, and it does not use DURATION. Each cycle
            // turns 12 naphtha and 1 steam into 12 fuel gas and 4 hydrogen.
            registrator.RecipeProtoBuilder
                .Start("Naphtha reforming II", Ids.Recipes.NaphthaReformingToGasT2, crackerT2)
                .AddInput(12, Mafi.Base.Ids.Products.Naphtha, "*")
                .AddInput(1, Mafi.Base.Ids.Products.SteamHi)
                .SetDuration(30.Seconds() / 2)
                .AddOutput(12, Mafi.Base.Ids.Products.FuelGas, "X")
                .AddOutput(4, Mafi.Base.Ids.Products.Hydrogen, "Y")
                .BuildAndAdd();

            // Doubles the amounts and the duration of the previous recipe and keeps 1 steam, so
            // per-second rates stay the same while steam use halves.
            registrator.RecipeProtoBuilder
                .Start("Naphtha reforming II", Ids.Recipes.NaphthaReformingToGasT2Sp, crackerT2)
                .AddInput(24, Mafi.Base.Ids.Products.Naphtha, "*")
                .AddInput(1, Mafi.Base.Ids.Products.SteamSp)
                .SetDuration(30.Seconds())
                .AddOutput(24, Mafi.Base.Ids.Products.FuelGas, "X")
                .AddOutput(8, Mafi.Base.Ids.Products.Hydrogen, "Y")
                .BuildAndAdd();


            // Each 10 s cycle turns 12 fuel gas and 6 oxygen into 8 diesel and 2 water.
            registrator.RecipeProtoBuilder
                .Start("FuelGas reforming II", Ids.Recipes.FuelGasReformingT2, crackerT2)
                .AddInput(12, Mafi.Base.Ids.Products.FuelGas, "*")
                .AddInput(6, Mafi.Base.Ids.Products.Oxygen)
                .SetDuration(ExtraDistillationData.DURATION)
                .AddOutput(8, Mafi.Base.Ids.Products.Diesel, "X")
                .AddOutput(2, Mafi.Base.Ids.Products.Water, "Y")
                .BuildAndAdd();

            // Runs at DURATION / 2 = 5 s. The base-machine recipe further down uses the same
            // amounts at 10 s, so this one moves 0.8 heavy oil per second against 0.4.
            registrator.RecipeProtoBuilder
                .Start("Heavy Oil to Medium Oil cracking II", Ids.Recipes.HeavyOilToMediumCrackingT2, crackerT2)
                .AddInput(4, Mafi.Base.Ids.Products.HeavyOil)
                .AddInput(2, Mafi.Base.Ids.Products.Hydrogen)
                .SetDuration(ExtraDistillationData.DURATION / 2)
                .AddOutput(6, Mafi.Base.Ids.Products.MediumOil, "X")
                .AddOutput(1, Mafi.Base.Ids.Products.FuelGas, "Y")
                .BuildAndAdd();

            // Uses the same halved 5 s cycle: 4 medium oil and 2 hydrogen give 6 light oil and 1
            // fuel gas.
            registrator.RecipeProtoBuilder
                .Start("Medium Oil to Light Oil cracking II", Ids.Recipes.MediumOilToLightCrackingT2, crackerT2)
                .AddInput(4, Mafi.Base.Ids.Products.MediumOil)
                .AddInput(2, Mafi.Base.Ids.Products.Hydrogen)
                .SetDuration(ExtraDistillationData.DURATION / 2)
                .AddOutput(6, Mafi.Base.Ids.Products.LightOil, "X")
                .AddOutput(1, Mafi.Base.Ids.Products.FuelGas, "Y")
                .BuildAndAdd();

            // The base cracker receives the two recipes below and later gets crackerT2 as its next
            // tier.
            MachineProto crackerT1 = registrator.PrototypesDb.GetOrThrow<MachineProto>(Mafi.Base.Ids.Machines.HydroCrackerT1);

            // 10 s counterpart of the T2 heavy-to-medium recipe, with the same amounts.
            registrator.RecipeProtoBuilder
                .Start("Heavy Oil to Medium Oil cracking", Ids.Recipes.HeavyOilToMediumCracking, crackerT1)
                .AddInput(4, Mafi.Base.Ids.Products.HeavyOil)
                .AddInput(2, Mafi.Base.Ids.Products.Hydrogen)
                .SetDuration(ExtraDistillationData.DURATION)
                .AddOutput(6, Mafi.Base.Ids.Products.MediumOil, "X")
                .AddOutput(1, Mafi.Base.Ids.Products.FuelGas, "Y")
                .BuildAndAdd();

            // 10 s counterpart of the T2 medium-to-light recipe.
            registrator.RecipeProtoBuilder
                .Start("Medium Oil to Light Oil cracking", Ids.Recipes.MediumOilToLightCracking, crackerT1)
                .AddInput(4, Mafi.Base.Ids.Products.MediumOil)
                .AddInput(2, Mafi.Base.Ids.Products.Hydrogen)
                .SetDuration(ExtraDistillationData.DURATION)
                .AddOutput(6, Mafi.Base.Ids.Products.LightOil, "X")
                .AddOutput(1, Mafi.Base.Ids.Products.FuelGas, "Y")
                .BuildAndAdd();

            // Links the existing cracker to this one as its upgrade. It must run after crackerT2
            // has been built and added, and after crackerT1 has been looked up.
            crackerT1.SetNextTier(crackerT2);


            // SouWaterStripper

            MachineProto machineStripper = registrator.PrototypesDb.GetOrThrow<MachineProto>(Mafi.Base.Ids.Machines.SourWaterStripper);

            // Adds a recipe to the base stripper: every 10 s, 12 sour water and 1 high-pressure
            // steam give 3 sulfur, 3 ammonia and 7 water, with a 150% power multiplier.
            registrator.RecipeProtoBuilder
                .Start("Sour water stripping (recovery) II", Ids.Recipes.SourWaterStrippingT2, machineStripper)
                .AddInput(12, Mafi.Base.Ids.Products.SourWater)
                .AddInput(1, Mafi.Base.Ids.Products.SteamHi)
                .SetDuration(ExtraDistillationData.DURATION)
                .SetPowerMultiplier(150.Percent())
                .AddOutput(3, Mafi.Base.Ids.Products.Sulfur, "Z")
                .AddOutput(3, Mafi.Base.Ids.Products.Ammonia, "X")
                .AddOutput(7, Mafi.Base.Ids.Products.Water, "Y")
                .BuildAndAdd();

            // Doubles the amounts and the duration of the recipe above while steam stays at 1
            // unit, so every 20 s it gives 6 sulfur, 6 ammonia and 14 water.
            registrator.RecipeProtoBuilder
                .Start("Sour water stripping (recovery) II Super Steam", Ids.Recipes.SourWaterStrippingT2Sp, machineStripper)
                .AddInput(24, Mafi.Base.Ids.Products.SourWater)
                .AddInput(1, Mafi.Base.Ids.Products.SteamSp)
                .SetDuration(ExtraDistillationData.DURATION * 2)
                .SetPowerMultiplier(150.Percent())
                .AddOutput(6, Mafi.Base.Ids.Products.Sulfur, "Z")
                .AddOutput(6, Mafi.Base.Ids.Products.Ammonia, "X")
                .AddOutput(14, Mafi.Base.Ids.Products.Water, "Y")
                .BuildAndAdd();

            // Hadrogen Reformer

            MachineProto machineHR = registrator.PrototypesDb.GetOrThrow<MachineProto>(Mafi.Base.Ids.Machines.HydrogenReformer);

            // Its inputs name ports A and B explicitly. One 20 s cycle turns 12 fuel gas and 1
            // super steam into 14 hydrogen and 12 carbon dioxide.
            registrator.RecipeProtoBuilder
                .Start("Hydrogen reforming from Super Steam", Ids.Recipes.HydrogenReformingSp, machineHR)
                .AddInput(12, Mafi.Base.Ids.Products.FuelGas, "A")
                .AddInput(1, Mafi.Base.Ids.Products.SteamSp, "B")
                .SetDuration(20.Seconds())
                .SetPowerMultiplier(150.Percent())
                .AddOutput(14, Mafi.Base.Ids.Products.Hydrogen, "X")
                .AddOutput(12, Mafi.Base.Ids.Products.CarbonDioxide, "Y")
                .BuildAndAdd();
        }
    }
}
