/*
 * Adds three research nodes that form a chain. The first hangs under the base game's trade dock
 * node, the second needs the first plus steel smelting, and the third needs the second plus
 * aluminum smelting. Each node is made in one builder chain: start with title, id and cost, then
 * text, grid position, unlocks and parents, and finally BuildAndAdd, which stores the node in the
 * prototype database. Each later block finds its parent with GetOrThrow on that database, so the
 * three blocks must run in the order written.
 */
using Mafi;
using Mafi.Base;
using Mafi.Core.Mods;
using Mafi.Core.Research;
using static COIExtended.Core.Research.ResearchNodeProtoBuilderExtensions;

namespace COIExtended.Core.Research
{
    /// <summary>
    /// Implements IModData and keeps no fields, so all of its work happens inside RegisterData.
    /// </summary>
    internal class FishingDockResearch : IModData
    {
        /// <summary>
        /// Builds the three dock tiers in order. The first unlocks the basic dock layout, the
        /// cannery machine, the canned fish product and three recipes; the second unlocks the
        /// second dock tier and eight recipes; the third unlocks the third dock tier and seven
        /// recipes. Moving the second block above the first would make its lookup of
        /// Ids.Research.FishingDock throw, because that node would not yet be in the database; the
        /// same holds for the third block and FishingDock2. The grid positions (8, 25), (52, 23)
        /// and (128, 38) only place the nodes on the tree, while AddParents alone creates the links
        /// between them.
        /// </summary>
        public void RegisterData(ProtoRegistrator registrator)
        {
            // Fishery and Canning
            registrator.ResearchNodeProtoBuilder
                .Start(
                    "Fishery and Canning",
                    Ids.Research.FishingDock,
                    ResearchCosts.FishingDock,
                "title of a research node in the research tree") // Base canning for anchovies and sardines
                .Description(
                    "This research unlocks the Basic Fishing Dock, a simple wooden platform for catching anchovies and sardines, providing an early-game food source. It also enables the Cannery, allowing fish preservation with iron cans to ensure a stable food supply. Ideal for new island settlements, it integrates with basic trade logistics.",
                    "description of a research node in the research tree")
                .SetGridPosition(new Vector2i(8, 25))
                .AddLayoutEntityToUnlock(Ids.Buildings.FishingDock)
                .AddMachineToUnlock(Ids.Machines.Cannery)
                .AddProductToUnlock(Ids.Products.FoodCanFish)
                .AddRecipeToUnlock(Ids.Recipes.CannedFishFromAnchovies)
                .AddRecipeToUnlock(Ids.Recipes.CannedFishFromSardines)
                .AddRecipeToUnlock(Ids.Recipes.EmptyCanProductionT1Iron)
                .AddParents(new ResearchNodeProto[]
                {
                    registrator.PrototypesDb.GetOrThrow<ResearchNodeProto>(Mafi.Base.Ids.Research.TradeDock)
                })
                .BuildAndAdd();

                    // Advanced Fishery
                    registrator.ResearchNodeProtoBuilder
                        .Start(
                            "Advanced Fishery",
                            Ids.Research.FishingDock2,
                            ResearchCosts.FishingDock2,
                            "title of a research node in the research tree")
                        .Description(
                            "Advanced Fishery research unlocks an upgraded fishing dock with conveyor belt systems for automated fish transport, targeting larger species like mackerel and cod alongside smaller fish. It enhances canning with new recipes for raw fish, fruits, and vegetables, using improved iron and steel cans. This upgrade boosts mid-game food production efficiency.",
                            "description of a research node in the research tree")
                        .SetGridPosition(new Vector2i(52, 23))
                        .AddLayoutEntityToUnlock(Ids.Buildings.FishingDockT2)
                        .AddRecipeToUnlock(Ids.Recipes.RawFishFromCod)
                        .AddRecipeToUnlock(Ids.Recipes.RawFishFromMackerel)
                        .AddRecipeToUnlock(Ids.Recipes.CannedFishFromRawFish)
                        .AddRecipeToUnlock(Ids.Recipes.CannedFruitProduction)
                        .AddRecipeToUnlock(Ids.Recipes.CannedVegetablesProduction)
                        .AddRecipeToUnlock(Ids.Recipes.EmptyCanProductionT2Iron)
                        .AddRecipeToUnlock(Ids.Recipes.EmptyCanProductionT3Iron)
                        .AddRecipeToUnlock(Ids.Recipes.EmptyCanProductionT3Steel)
                        .AddParents(new ResearchNodeProto[]
                        {
                            registrator.PrototypesDb.GetOrThrow<ResearchNodeProto>(Ids.Research.FishingDock),
                            registrator.PrototypesDb.GetOrThrow<ResearchNodeProto>(Mafi.Base.Ids.Research.SteelSmelting)
                        })
                        .BuildAndAdd();

                // High-Tech Fishery
                registrator.ResearchNodeProtoBuilder
                    .Start(
                        "High-Tech Fishery",
                        Ids.Research.FishingDock3,
                        ResearchCosts.FishingDock3,
                        "title of a research node in the research tree") // Tuna and swordfish
                    .Description(
                        "High-Tech Fishery research unlocks a cutting-edge dock that uses automation and large boats to catch premium tuna and swordfish, alongside all prior fish types. It requires fewer workers and less power, maximizing output, and supports advanced canning with aluminum and high-grade steel cans. This late-game upgrade optimizes food logistics for expansive factories.",
                        "description of a research node in the research tree")
                    .SetGridPosition(new Vector2i(128, 38))
                    .AddLayoutEntityToUnlock(Ids.Buildings.FishingDockT3)
                    .AddRecipeToUnlock(Ids.Recipes.EmptyCanProductionT4Iron)
                    .AddRecipeToUnlock(Ids.Recipes.EmptyCanProductionT5Iron)
                    .AddRecipeToUnlock(Ids.Recipes.EmptyCanProductionT4Steel)
                    .AddRecipeToUnlock(Ids.Recipes.EmptyCanProductionT5Steel)
                    .AddRecipeToUnlock(Ids.Recipes.EmptyCanProductionT5Aluminum)
                    .AddRecipeToUnlock(Ids.Recipes.RawFishFromTuna)
                    .AddRecipeToUnlock(Ids.Recipes.RawFishFromSwordfish)
                    .AddParents(new ResearchNodeProto[]
                    {
                        registrator.PrototypesDb.GetOrThrow<ResearchNodeProto>(Ids.Research.FishingDock2),
                        registrator.PrototypesDb.GetOrThrow<ResearchNodeProto>(Mafi.Base.Ids.Research.AluminumSmelting)
                    })
                    .BuildAndAdd();
        }
    }
}
