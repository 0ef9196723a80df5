/*
 * Adds extra parent links to eight existing base-game research nodes. Each call names the child
 * node and a one-element array holding the parent to add, so the child also sits below that node
 * in the tree.
 */
using Mafi;
using Mafi.Core.Mods;
using Mafi.Core.Prototypes;
using Mafi.Core.Research;

namespace COIExtended.Core.Research;

internal class NodeParentAdjustmentsData : IModData
{
    public void RegisterData(ProtoRegistrator registrator)
    {
        ProtosDb protosDb = registrator.PrototypesDb;

        // ChemicalPlant2 and ArcFurnace2 each gain ConveyorBeltsT3 as an added parent.
        protosDb.AddParentsToChildResearchNode(Mafi.Base.Ids.Research.ChemicalPlant2, Mafi.Collections.ImmutableCollections.ImmutableArray.Create(Mafi.Base.Ids.Research.ConveyorBeltsT3));
        protosDb.AddParentsToChildResearchNode(Mafi.Base.Ids.Research.ArcFurnace2, Mafi.Collections.ImmutableCollections.ImmutableArray.Create(Mafi.Base.Ids.Research.ConveyorBeltsT3));
        // ThermalStorage and ExhaustFiltration each gain PipeTransportsT3 as an added parent.
        protosDb.AddParentsToChildResearchNode(Mafi.Base.Ids.Research.ThermalStorage, Mafi.Collections.ImmutableCollections.ImmutableArray.Create(Mafi.Base.Ids.Research.PipeTransportsT3));
        protosDb.AddParentsToChildResearchNode(Mafi.Base.Ids.Research.ExhaustFiltration, Mafi.Collections.ImmutableCollections.ImmutableArray.Create(Mafi.Base.Ids.Research.PipeTransportsT3));
        // The remaining four calls tie logistics and transport nodes to VehicleCapIncrease2,
        // ConveyorBelts, TransportsBalancing and ConveyorBeltsT2, in that order.
        protosDb.AddParentsToChildResearchNode(Mafi.Base.Ids.Research.LogisticsZones, Mafi.Collections.ImmutableCollections.ImmutableArray.Create(Mafi.Base.Ids.Research.VehicleCapIncrease2));
        protosDb.AddParentsToChildResearchNode(Mafi.Base.Ids.Research.TransportsLifts, Mafi.Collections.ImmutableCollections.ImmutableArray.Create(Mafi.Base.Ids.Research.ConveyorBelts));
        protosDb.AddParentsToChildResearchNode(Mafi.Base.Ids.Research.ConveyorRouting, Mafi.Collections.ImmutableCollections.ImmutableArray.Create(Mafi.Base.Ids.Research.TransportsBalancing));
        protosDb.AddParentsToChildResearchNode(Mafi.Base.Ids.Research.StackerT2, Mafi.Collections.ImmutableCollections.ImmutableArray.Create(Mafi.Base.Ids.Research.ConveyorBeltsT2));
    }
}
