/*
 * Adds one research node, "Research Lab V", to the research tree. The node unlocks the
 * LabEquipment5 product, its assembly recipe and the ResearchLab6 building, and is placed at grid
 * position (180, 18). It needs three existing nodes from Mafi.Base.Ids as parents.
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

internal class ResearchLabData : IModData
{
    public void RegisterData(ProtoRegistrator registrator)
    {
        // The three parent protos are fetched with GetOrThrow, so SolarPanels2, AsteroidBooster
        // and ResearchLab5 must already be in PrototypesDb when this runs. BuildAndAdd then
        // registers the finished node.
        registrator.ResearchNodeProtoBuilder.Start("Research Lab V", Ids.Research.ResearchLab6, ResearchCosts.ResearchLab6, "title of a research node in the research tree")
            .Description("Advanced research laboratory for cutting-edge isotope separation, alloy fabrication, and fusion ignition, enabling breakthroughs in clean energy and orbital technologies.", "description of a research node in the research tree")
            .SetGridPosition(new(180, 18))
            .AddProductIcon(Ids.Products.LabEquipment5)
            .AddProductToUnlock(Ids.Products.LabEquipment5)
            .AddRecipeToUnlock(Ids.Recipes.LabEquipment5Assembly)
            .AddLayoutEntityToUnlock(Ids.Buildings.ResearchLab6)
            .AddParents(
                registrator.PrototypesDb.GetOrThrow<ResearchNodeProto>(Mafi.Base.Ids.Research.SolarPanels2),
                registrator.PrototypesDb.GetOrThrow<ResearchNodeProto>(Mafi.Base.Ids.Research.AsteroidBooster),
                registrator.PrototypesDb.GetOrThrow<ResearchNodeProto>(Mafi.Base.Ids.Research.ResearchLab5))
            .BuildAndAdd();
    }
}
