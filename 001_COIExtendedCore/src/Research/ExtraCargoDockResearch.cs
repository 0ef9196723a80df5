/*
 * Registers one research node that unlocks two cargo depot tiers and their three tier-four cargo
 * modules. The node hangs under the base game's fifth research lab node in the research tree.
 */
using Mafi.Base;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Prototypes;
using Mafi.Core.Research;
using COIExtended.Base;
using Mafi.Core.Game;

using Mafi;
using Mafi.Core.Entities.Static;
using Mafi.Core.Mods;
using Mafi.Core.Products;

namespace COIExtended.Core.Research;

/// <summary>
/// Research node that unlocks extra cargo dock tiers.
/// </summary>
internal class ExtraCargoDockResearch : IModData
{
    public void RegisterData(ProtoRegistrator registrator)
    {
        registrator.ResearchNodeProtoBuilder.Start("Cargo Depot V & VI", Ids.Research.CargoDepot5, ResearchCosts.MegaCargoShips)
            .Description("This research unlocks Cargo Depot V & VI, enabling massive cargo ships that leverage synfuel for unparalleled transport capacity across the world map. " +
                         "These colossal vessels dramatically enhance trade efficiency, supporting fluid, loose, and unit cargo modules for a robust global supply chain. " +
                         "Requiring advanced research facilities, it revolutionizes late-game logistics with synfuel’s high-energy potential.")
            .SetGridPosition((148, 8))
            .AddParents(registrator.PrototypesDb.GetOrThrow<ResearchNodeProto>(Mafi.Base.Ids.Research.ResearchLab5))
            .AddLayoutEntityToUnlock(Ids.Buildings.CargoDepotT5)
            .AddLayoutEntityToUnlock(Ids.Buildings.CargoDepotT6)
            .AddLayoutEntityToUnlock(Ids.Buildings.CargoDepotModuleFluidT4)
            .AddLayoutEntityToUnlock(Ids.Buildings.CargoDepotModuleLooseT4)
            .AddLayoutEntityToUnlock(Ids.Buildings.CargoDepotModuleUnitT4)
            .BuildAndAdd();
    }
}
