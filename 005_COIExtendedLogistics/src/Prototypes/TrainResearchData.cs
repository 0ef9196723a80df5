/*
 * Adds one research node, Conveyor Belts IV, through the registrator's research node builder. The
 * node costs ConveyorBeltsT3 times CeilToInt(1.5), which is 2, so twice the tier 3 cost. It
 * unlocks three transports and sits under ResearchLab5, which is looked up first.
 */
using Mafi;
using Mafi.Base;
using Mafi.Core.Entities;
using Mafi.Core.Mods;
using Mafi.Core.Research;

namespace COIExtended.Logistics.Prototypes {
    internal class TrainResearchData : IModData {
        public void RegisterData(ProtoRegistrator registrator) {

            // GetOrThrow needs ResearchLab5 to be in the database already when this runs.
            ResearchNodeProto researchLab5 = registrator.PrototypesDb.GetOrThrow<ResearchNodeProto>(Mafi.Base.Ids.Research.ResearchLab5);


            // The chain configures the node step by step, and only BuildAndAdd registers it. The
            // grid position (148, 14) places it in the research tree, and AddParents links it
            // under ResearchLab5.
            registrator.ResearchNodeProtoBuilder
                .Start("Conveyor Belts IV",
                        Ids.Research.ConveyorBeltsT4,
                        Mafi.Base.Prototypes.Research.ResearchCosts.ConveyorBeltsT3 * MafiMath.CeilToInt(1.5),
                        "title of a research node in the research tree")
                .Description("Further upgrades to transport technology have allowed us to make extremely efficient belts. " +
                             "Added by COIExtended.Logistics",
                             "description of a research node in the research tree")
                .SetGridPosition(new Vector2i(148, 14))
                .AddTransportToUnlock(Ids.Transports.LooseMaterialConveyorT4)
                .AddTransportToUnlock(Ids.Transports.FlatConveyorT4)
                .AddTransportToUnlock(Ids.Transports.MoltenMetalChannelT2)
                .AddParents(researchLab5)
                .BuildAndAdd();
        }
    }
}
