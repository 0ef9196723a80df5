/*
 * Moves five base-game research nodes to new grid cells by writing their GridPosition property by
 * name.
 */
using Mafi;
using Mafi.Core.Mods;
using Mafi.Core.Prototypes;
using Mafi.Core.Research;

namespace COIExtended.Core.Research;

internal class NodePositionAdjustmentsData : IModData
{
    public void RegisterData(ProtoRegistrator registrator)
    {
        ProtosDb protosDb = registrator.PrototypesDb;

        // All five lookups run before any write. If GetOrThrow fails for any id, no node has been
        // moved yet.
        var storage2Node = protosDb.GetOrThrow<ResearchNodeProto>(Mafi.Base.Ids.Research.Storage2);
        var foodMarket2Node = protosDb.GetOrThrow<ResearchNodeProto>(Mafi.Base.Ids.Research.FoodMarket2);
        var cargoDepot2Node = protosDb.GetOrThrow<ResearchNodeProto>(Mafi.Base.Ids.Research.CargoDepot2);
        var biofuelNode = protosDb.GetOrThrow<ResearchNodeProto>(Mafi.Base.Ids.Research.Biofuel);
        var microchipProduction2Node = protosDb.GetOrThrow<ResearchNodeProto>(Mafi.Base.Ids.Research.MicrochipProduction2);

        // Storage2 lands at (44, 11), four rows under the Overclocking node that
        // OverclockingResearchData places at (44, 7). FoodMarket2 goes beside it at (48, 11).
        storage2Node.UniversalSetPrivateProperty("GridPosition", new Vector2i(44, 11));
        foodMarket2Node.UniversalSetPrivateProperty("GridPosition", new Vector2i(48, 11));
        cargoDepot2Node.UniversalSetPrivateProperty("GridPosition", new Vector2i(56, 25));
        biofuelNode.UniversalSetPrivateProperty("GridPosition", new Vector2i(44, 19));
        microchipProduction2Node.UniversalSetPrivateProperty("GridPosition", new Vector2i(148, 22));
    }
}
