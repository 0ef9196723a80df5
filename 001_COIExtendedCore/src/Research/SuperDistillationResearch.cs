/*
 * Adds the "Super Distillation" research node, which requires the SuperPressSteam and
 * TitaniumSmelting nodes. It unlocks the DistillationT2 and HydroCrackerT2 machines, every recipe
 * of both machines, and three more recipes that are named one by one.
 * ResearchTreeLayoutEngine.ApplyLayout can later replace the fixed grid position (160, 29) by
 * writing to Proto.GridPosition.
 */
using Mafi;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core;
using Mafi.Core.Entities;
using Mafi.Core.Mods;
using Mafi.Core.Products;
using Mafi.Core.Research;
using Mafi.Core.Syncers;
using Mafi.Localization;

namespace COIExtended.Core.Research;

internal class SuperDistillationResearch : IModData
{
    public void RegisterData(ProtoRegistrator registrator)
    {
        // Each machine needs two calls: AddMachineToUnlock unlocks the building itself, and
        // AddAllRecipesOfMachineToUnlock unlocks its recipes with it. The stripping and reforming
        // recipes are added separately. Both parents are resolved with GetOrThrow, so they must
        // already be registered before BuildAndAdd runs.
        registrator.ResearchNodeProtoBuilder.Start("Super Distillation", Ids.Research.SuperDistillation, ResearchCosts.SuperDistillation, "title of a research node in the research tree")
            .Description("Super Distillation research unlocks a chain of three advanced distillation towers and a hydrocracker, all built to process oil and titanium with super steam. These machines split crude oil into usable fuels, refine them further into diesel and naphtha, and purify titanium chloride for high-tech production.", "description of a research node in the research tree")
            .SetGridPosition(new(160, 29))
            .AddMachineToUnlock(Ids.Machines.DistillationT2)
            .AddAllRecipesOfMachineToUnlock(Ids.Machines.DistillationT2)
            .AddMachineToUnlock(Ids.Machines.HydroCrackerT2)
            .AddAllRecipesOfMachineToUnlock(Ids.Machines.HydroCrackerT2)
            .AddRecipeToUnlock(Ids.Recipes.SourWaterStrippingT2)
            .AddRecipeToUnlock(Ids.Recipes.SourWaterStrippingT2Sp)
            .AddRecipeToUnlock(Ids.Recipes.HydrogenReformingSp)
            .AddParents(
                registrator.PrototypesDb.GetOrThrow<ResearchNodeProto>(Mafi.Base.Ids.Research.SuperPressSteam),
                registrator.PrototypesDb.GetOrThrow<ResearchNodeProto>(Mafi.Base.Ids.Research.TitaniumSmelting))
            .BuildAndAdd();
    }
}
