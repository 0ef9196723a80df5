/*
 * Registers a high pressure boiler machine and eight recipes that each turn water plus one fuel
 * into super steam. RegisterData delegates to addHighTechBoiler, which builds the machine first
 * and passes the returned prototype to every recipe builder, so the recipes can only be added once
 * the machine exists. All recipes share the cycle length, water input and steam output held in the
 * class constants. They differ only in fuel kind, fuel amount and by-product.
 */
using Mafi;
using Mafi.Base;
using Mafi.Core.Factory.Machines;
using Mafi.Core.Mods;
using COIExtended;
using Mafi.Collections.ImmutableCollections;

namespace COIExtended.Core.Prototypes.Machines;

using Base = Mafi.Base;

internal class BoilersData : IModData
    {
        /// <summary>
        /// Cycle length for every recipe below. At 10 seconds the boiler runs six cycles a minute,
        /// so the shared 8 water in and 8 steam out become 48 of each per minute.
        /// </summary>
        private static readonly Duration DURATION = 10.Seconds();

        /// <summary>
        /// Water per cycle for all eight recipes. It equals STEAM_OUT, so every recipe converts
        /// water to super steam one to one, and changing either constant changes all recipes at
        /// once.
        /// </summary>
        private const int WATER_IN = 8;
        private const int STEAM_OUT = 8;

        public void RegisterData(ProtoRegistrator registrator)
        {
            addHighTechBoiler(registrator);
        }

        private void addHighTechBoiler(ProtoRegistrator registrator)
        {
            // The letters in the layout name the ports the recipes bind to: B takes water, A takes
            // the fuel, X emits super steam and Y the exhaust or carbon dioxide. Renaming a letter
            // here needs the same change in every AddInput or AddOutput that uses it.
            MachineProto highPressureBoiler = registrator.MachineProtoBuilder
                .Start("High Pressure Boiler (gas)", Ids.Machines.HighPressureBoiler, "name of a machine")
                    .Description(
                        "The High Pressure Boiler burns heavy oil, medium oil, light oil, naphtha, ethanol, fuel gas, or synfuel (liquid or gas) with water to produce super steam. It generates high-pressure steam with minimal exhaust or carbon dioxide, powering advanced distillation and industrial processes.",
                        "short description of a machine")
                    .SetCost(Costs.Machines.HighPressureBoiler)
                    .SetCategories(Base.Ids.ToolbarCategories.Water, Base.Ids.ToolbarCategories.Power_General,Base.Ids.ToolbarCategories.Oil_Distillation)
                    .DisableLogisticsByDefault()
                    .UseAllRecipesAtStartOrAfterUnlock()
                    .SetLayout(
                        @"   [2][2][2][2][2]   ",
                        @"B@>[3][3][3][3][3]   ",
                        @"A@>[3][3][3][3][3]>@X",
                        @"   [3][3][3][3][3]   ",
                        @"         v@Y         ")

                    .SetProtoToCopyAnimationsFrom(Base.Ids.Machines.BoilerGas)
                    .SetPrefabPath("Assets/Machines/HighPressureBoiler.prefab")
                    .SetEmissionWhenWorking(3)
                    .SetCustomIconPath("Assets/Icons/HighPressureBoiler.png")
                    .SetMachineSound("Assets/Base/Machines/Water/BoilerCoal/CoalBoiler_Sound.prefab")

                    .EnableSemiInstancedRendering()
                .BuildAndAdd();

            // Heavy oil needs the least fuel of the oil fractions, 12 per cycle, but leaves the
            // most by-product: 15 exhaust on Y against 8 steam on X.
            registrator.RecipeProtoBuilder.Start("Super Steam from Heavy Oil", Ids.Recipes.HPSteamGenerationHeavyOil, highPressureBoiler)
                .AddInput(WATER_IN  , Base.Ids.Products.Water        , "B")
                .AddInput(12        , Base.Ids.Products.HeavyOil     , "A")
                .SetDuration(DURATION)
                .AddOutput(STEAM_OUT, Base.Ids.Products.SteamSp      , "X")
                .AddOutput(15       , Base.Ids.Products.Exhaust      , "Y")
            .BuildAndAdd();
            
            registrator.RecipeProtoBuilder.Start("Super Steam from Medium Oil", Ids.Recipes.HPSteamGenerationMediumOil, highPressureBoiler)
                .AddInput(WATER_IN  , Base.Ids.Products.Water        , "B")
                .AddInput(14        , Base.Ids.Products.MediumOil    , "A")
                .SetDuration(DURATION)
                .AddOutput(STEAM_OUT, Base.Ids.Products.SteamSp      , "X")
                .AddOutput(15       , Base.Ids.Products.Exhaust      , "Y")
            .BuildAndAdd();
            
            // Light oil and naphtha both take 18 fuel and leave 12 exhaust. Per cycle they burn
            // more fuel than heavy oil (12) or medium oil (14) but leave less exhaust.
            registrator.RecipeProtoBuilder.Start("Super Steam from Light Oil", Ids.Recipes.HPSteamGenerationLightOil, highPressureBoiler)
                .AddInput(WATER_IN  , Base.Ids.Products.Water        , "B")
                .AddInput(18        , Base.Ids.Products.LightOil     , "A")
                .SetDuration(DURATION)
                .AddOutput(STEAM_OUT, Base.Ids.Products.SteamSp      , "X")
                .AddOutput(12       , Base.Ids.Products.Exhaust      , "Y")
            .BuildAndAdd();

            registrator.RecipeProtoBuilder.Start("Super Steam from Naphtha", Ids.Recipes.HPSteamGenerationNaphtha, highPressureBoiler)
                .AddInput(WATER_IN  , Base.Ids.Products.Water        , "B")
                .AddInput(18        , Base.Ids.Products.Naphtha      , "A")
                .SetDuration(DURATION)
                .AddOutput(STEAM_OUT, Base.Ids.Products.SteamSp      , "X")
                .AddOutput(12       , Base.Ids.Products.Exhaust      , "Y")
            .BuildAndAdd();
            
            // From ethanol onward, port Y outputs carbon dioxide instead of exhaust, still 12
            // units per cycle.
            registrator.RecipeProtoBuilder.Start("Super Steam from Ethanol", Ids.Recipes.HPSteamGenerationEthanol, highPressureBoiler)
                .AddInput(WATER_IN  , Base.Ids.Products.Water        , "B")
                .AddInput(18        , Base.Ids.Products.Ethanol      , "A")
                .SetDuration(DURATION)
                .AddOutput(STEAM_OUT, Base.Ids.Products.SteamSp      , "X")
                .AddOutput(12       , Base.Ids.Products.CarbonDioxide, "Y")
            .BuildAndAdd();

            // Fuel gas needs the largest fuel amount, 24 per cycle, which is double the heavy oil
            // recipe for the same 8 steam.
            registrator.RecipeProtoBuilder.Start("Super Steam from Fuel Gas", Ids.Recipes.HPSteamGenerationFuelGas, highPressureBoiler)
                .AddInput(WATER_IN  , Base.Ids.Products.Water        , "B")
                .AddInput(24        , Base.Ids.Products.FuelGas      , "A")
                .SetDuration(DURATION)
                .AddOutput(STEAM_OUT, Base.Ids.Products.SteamSp      , "X")
                .AddOutput(12       , Base.Ids.Products.CarbonDioxide, "Y")
            .BuildAndAdd();
            
            // Both synfuel recipes use this mod's own product ids and need far less fuel, 3 liquid
            // or 4 gas per cycle, leaving only 2 carbon dioxide.
            registrator.RecipeProtoBuilder.Start("Super Steam from Synfuel (Liquid)", Ids.Recipes.HPSteamGenerationSynfluidSuper, highPressureBoiler)
                .AddInput(WATER_IN  , Base.Ids.Products.Water        , "B")
                .AddInput(3         , Ids.Products.SynfuelLiquid     , "A")
                .SetDuration(DURATION)
                .AddOutput(STEAM_OUT, Base.Ids.Products.SteamSp      , "X")
                .AddOutput(2        , Base.Ids.Products.CarbonDioxide, "Y")
            .BuildAndAdd();
            
            registrator.RecipeProtoBuilder.Start("Super Steam from Synfuel (Gas)", Ids.Recipes.HPSteamGenerationSyngasSuper, highPressureBoiler)
                .AddInput(WATER_IN  , Base.Ids.Products.Water        , "B")
                .AddInput(4         , Ids.Products.SynfuelGas        , "A")
                .SetDuration(DURATION)
                .AddOutput(STEAM_OUT, Base.Ids.Products.SteamSp      , "X")
                .AddOutput(2        , Base.Ids.Products.CarbonDioxide, "Y")
            .BuildAndAdd();
        }
    }
