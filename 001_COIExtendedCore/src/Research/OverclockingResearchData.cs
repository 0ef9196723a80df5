/*
 * Adds an Overclocking research node that unlocks the Overclocking technology. It takes its
 * description text from that technology and follows the base game's MaintenanceDepot node.
 */
using Mafi;
using Mafi.Core;
using Mafi.Core.Mods;
using Mafi.Core.Prototypes;
using Mafi.Core.Research;
using Mafi.Localization;
using Mafi.Base;

namespace COIExtended.Core.Research;

internal class OverclockingResearchData : IModData
{
    public void RegisterData(ProtoRegistrator registrator)
    {
        registrator.ResearchNodeProtoBuilder
            .Start("Overclocking", Ids.Research.Overclocking, ResearchCosts.Overclocking, "title of a research node in the research tree")
            .UseDescriptionFrom(Ids.Technology.Overclocking)
            .SetGridPosition(new Vector2i(44, 7))
            .AddParents(registrator.PrototypesDb.GetOrThrow<ResearchNodeProto>(Mafi.Base.Ids.Research.MaintenanceDepot))
            .AddTechnologyToUnlock(Ids.Technology.Overclocking, false)
            .BuildAndAdd();
    }
}
