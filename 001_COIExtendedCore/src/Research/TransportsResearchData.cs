/*
 * Reworks the transport part of the research tree in three steps that RegisterData runs in a fixed
 * order. First it adds a fourth conveyor tier. Then it deletes nine base-game research nodes and
 * re-creates them under the same IDs with new descriptions, grid positions, parents and unlock
 * lists. Last it adds a node for throughput counters. Every parent in this file is fetched from
 * the prototype database by ID at the moment its chain runs, so a parent built here has to be
 * added before any node that names it.
 */
using Mafi;
using Mafi.Base;
using Mafi.Base.Prototypes.Machines;
using Mafi.Core;
using Mafi.Core.Entities.Static;
using Mafi.Core.Mods;
using Mafi.Core.Ports.Io;
using Mafi.Core.Research;
using static Mafi.Base.Ids.IoPortShapes;

namespace COIExtended.Core.Research;

/// <summary>
/// Holds no state; all work happens in static helpers called from RegisterData.
/// </summary>
internal class TransportsResearchData : IModData
{
    public void RegisterData(ProtoRegistrator registrator)
    {
        // Conveyor Belts IV depends only on ResearchLab5, which none of the removals touch, so it
        // can be added before the replacement step.
        registerNewConveyorBelts(registrator);

        replaceOldTransportsInResearches(registrator);

        // The counters node's parent, ConveyorRouting, is not among the nodes removed and rebuilt
        // by the previous step.
        registerThroughputCounterResearch(registrator);
    }

    /// <summary>
    /// Adds one node under ConveyorRouting at (36, 11). It unlocks a counter entity for each of
    /// four port shapes: flat conveyor, loose material conveyor, pipe and molten metal channel.
    /// </summary>
    private static void registerThroughputCounterResearch(ProtoRegistrator registrator)
    {
        // The four entity IDs below are literal strings rather than values built from the shape
        // IDs. Renaming a counter entity therefore means editing these strings by hand.
        registrator.ResearchNodeProtoBuilder.Start("Throughput Counters", Ids.Research.ThroughputCounters, Mafi.Base.Prototypes.Research.ResearchCosts.TransportsLifts * 1.2.CeilToInt())
            .Description("Unlocks specialized counters for conveyors, pipes, and molten metal channels to track material and fluid flow. These tools provide real-time data, helping you fine-tune your logistics network for peak efficiency.")
            .SetGridPosition(36, 11)
            .AddParents(registrator.PrototypesDb.GetOrThrow<ResearchNodeProto>(Mafi.Base.Ids.Research.ConveyorRouting))
            .AddLayoutEntityToUnlock(new StaticEntityProto.ID("Counter_IoPortShape_FlatConveyor"))
            .AddLayoutEntityToUnlock(new StaticEntityProto.ID("Counter_IoPortShape_LooseMaterialConveyor"))
            .AddLayoutEntityToUnlock(new StaticEntityProto.ID("Counter_IoPortShape_Pipe"))
            .AddLayoutEntityToUnlock(new StaticEntityProto.ID("Counter_IoPortShape_MoltenMetalChannel"))
            .BuildAndAdd();
    }

    /// <summary>
    /// Adds the fourth belt tier at (148, 14) under ResearchLab5. One node unlocks the T4 flat and
    /// loose conveyors plus the second molten metal channel tier.
    /// </summary>
    private static void registerNewConveyorBelts(ProtoRegistrator registrator)
    {
        registrator.ResearchNodeProtoBuilder.Start("Conveyor Belts IV", Ids.Research.ConveyorBeltsT4, Mafi.Base.Prototypes.Research.ResearchCosts.ConveyorBeltsT3 * 1.5.CeilToInt())
            .Description("Introduces high-capacity conveyor systems for loose and flat materials, plus advanced molten metal channels. These cutting-edge beasts handle massive throughput, speeding up resource transport across sprawling factories.")
            .SetGridPosition(148, 14)
            .AddParents(registrator.PrototypesDb.GetOrThrow<ResearchNodeProto>(Mafi.Base.Ids.Research.ResearchLab5))
            .AddTransportToUnlock(Ids.Transports.LooseMaterialConveyorT4)
            .AddTransportToUnlock(Ids.Transports.FlatConveyorT4)
            .AddTransportToUnlock(Ids.Transports.MoltenMetalChannelT2)
            .BuildAndAdd();
    }

    /// <summary>
    /// Replaces nine base-game nodes. All removals run as one block before any rebuilding, because
    /// each rebuilt node reuses a removed node's ID. Removing after rebuilding would delete the new
    /// node instead. The rebuilt nodes get their parents, grid positions and unlock lists from the
    /// chains below, not from the removed nodes.
    /// </summary>
    private static void replaceOldTransportsInResearches(ProtoRegistrator registrator)
    {
        // As its name states, each call also drops references to the removed node from other
        // nodes' parent lists. Nothing in this method adds those references back. Links to the
        // rebuilt nodes come only from nodes built afterwards that name them as parents, such as
        // Transports balancing naming Conveyor belts.
        registrator.PrototypesDb.RemoveResearchNodeAndParentReferencesOrThrow(Mafi.Base.Ids.Research.PipeTransports);
        registrator.PrototypesDb.RemoveResearchNodeAndParentReferencesOrThrow(Mafi.Base.Ids.Research.PipeTransportsT2);
        registrator.PrototypesDb.RemoveResearchNodeAndParentReferencesOrThrow(Mafi.Base.Ids.Research.PipeTransportsT3);
        registrator.PrototypesDb.RemoveResearchNodeAndParentReferencesOrThrow(Mafi.Base.Ids.Research.ConveyorBelts);
        registrator.PrototypesDb.RemoveResearchNodeAndParentReferencesOrThrow(Mafi.Base.Ids.Research.ConveyorBeltsT2);
        registrator.PrototypesDb.RemoveResearchNodeAndParentReferencesOrThrow(Mafi.Base.Ids.Research.ConveyorBeltsT3);
        registrator.PrototypesDb.RemoveResearchNodeAndParentReferencesOrThrow(Mafi.Base.Ids.Research.TransportsBalancing);
        registrator.PrototypesDb.RemoveResearchNodeAndParentReferencesOrThrow(Mafi.Base.Ids.Research.Stacker);
        // This node is removed along with the transport nodes. Its rebuilt version, added last,
        // unlocks the first molten metal channel and that channel's mini zipper.
        registrator.PrototypesDb.RemoveResearchNodeAndParentReferencesOrThrow(Mafi.Base.Ids.Research.IronSmeltingScrap);

        // Stacker now sits under RetainingWalls at (32, 7) and unlocks only the stacker layout
        // entity.
        registrator.ResearchNodeProtoBuilder.Start(
            "Stacker",
            Mafi.Base.Ids.Research.Stacker,
            Mafi.Base.Prototypes.Research.ResearchCosts.Stacker)
            .Description(
                "Enables the use of stackers to efficiently manage and organize material flows, improving logistics and storage in your transport network.")
            .SetGridPosition(32, 7)
            .AddParents(registrator.PrototypesDb.GetOrThrow<ResearchNodeProto>(Mafi.Base.Ids.Research.RetainingWalls))
            .AddLayoutEntityToUnlock(Mafi.Base.Ids.Transports.Stacker)
            .BuildAndAdd();

        // There is no AddParents call, so the rebuilt Pipes node has no prerequisite node. It
        // unlocks tier 1 pipe and the pipe mini zipper, whose ID GetMiniZipperIdFor derives from
        // the pipe port shape.
        registrator.ResearchNodeProtoBuilder.Start(
            "Pipes",
            Mafi.Base.Ids.Research.PipeTransports,
            Mafi.Base.Prototypes.Research.ResearchCosts.PipeTransports)
            .Description(
                "Enables the use of pipes for seamless, high-volume fluid transport, eliminating the need for cumbersome truck-based logistics.")
            .SetGridPosition(0, 35)
            .AddTransportToUnlock(Mafi.Base.Ids.Transports.PipeT1)
            .AddLayoutEntityToUnlock(IdsCore.Transports.GetMiniZipperIdFor(Mafi.Base.Ids.IoPortShapes.Pipe))
            .BuildAndAdd();

        // Now requires ResearchLab2 and unlocks the large smoke stack machine alongside tier 2
        // pipe.
        registrator.ResearchNodeProtoBuilder.Start(
            "Pipes II",
            Mafi.Base.Ids.Research.PipeTransportsT2,
            Mafi.Base.Prototypes.Research.ResearchCosts.PipeTransportsT2)
            .Description(
                "Upgrades pipes with advanced materials, increasing pressure and diameter to significantly boost fluid throughput for more efficient operations.")
            .SetGridPosition(40, 15)
            .AddParents(registrator.PrototypesDb.GetOrThrow<ResearchNodeProto>(Mafi.Base.Ids.Research.ResearchLab2))
            .AddTransportToUnlock(Mafi.Base.Ids.Transports.PipeT2)
            .AddMachineToUnlock(Mafi.Base.Ids.Machines.SmokeStackLarge)
            .BuildAndAdd();

        // Requires ResearchLab3 and unlocks only tier 3 pipe.
        registrator.ResearchNodeProtoBuilder.Start(
            "Pipes III",
            Mafi.Base.Ids.Research.PipeTransportsT3,
            Mafi.Base.Prototypes.Research.ResearchCosts.PipeTransportsT3)
            .Description(
                "Harnesses innovative alloys to deliver highly efficient pipes, offering superior fluid transport capabilities for large-scale industrial needs.")
            .SetGridPosition(76, 27)
            .AddParents(registrator.PrototypesDb.GetOrThrow<ResearchNodeProto>(Mafi.Base.Ids.Research.ResearchLab3))
            .AddTransportToUnlock(Mafi.Base.Ids.Transports.PipeT3)
            .BuildAndAdd();

        // Requires Cp2Packing and unlocks both belt types with a mini zipper for each shape. It
        // must be added before Transports balancing, which looks this node up as its parent.
        registrator.ResearchNodeProtoBuilder.Start(
            "Conveyor belts",
            Mafi.Base.Ids.Research.ConveyorBelts,
            Mafi.Base.Prototypes.Research.ResearchCosts.ConveyorBelts)
            .Description(
                "Unlocks basic conveyor belts for direct, automated connections between machines, ensuring smooth and continuous material flow.")
            .SetGridPosition(24, 15)
            .AddParents(registrator.PrototypesDb.GetOrThrow<ResearchNodeProto>(Mafi.Base.Ids.Research.Cp2Packing))
            .AddTransportToUnlock(Mafi.Base.Ids.Transports.FlatConveyor)
            .AddLayoutEntityToUnlock(IdsCore.Transports.GetMiniZipperIdFor(Mafi.Base.Ids.IoPortShapes.FlatConveyor))
            .AddTransportToUnlock(Mafi.Base.Ids.Transports.LooseMaterialConveyor)
            .AddLayoutEntityToUnlock(IdsCore.Transports.GetMiniZipperIdFor(Mafi.Base.Ids.IoPortShapes.LooseMaterialConveyor))
            .BuildAndAdd();

        // Requires Cp3Packing and unlocks tier 2 of both belt types.
        registrator.ResearchNodeProtoBuilder.Start(
            "Conveyor belts II",
            Mafi.Base.Ids.Research.ConveyorBeltsT2,
            Mafi.Base.Prototypes.Research.ResearchCosts.ConveyorBeltsT2)
            .Description(
                "Enhances conveyor belts with improved mechanics, delivering higher throughput for more efficient transport of goods across your facilities.")
            .SetGridPosition(56, 15)
            .AddParents(registrator.PrototypesDb.GetOrThrow<ResearchNodeProto>(Mafi.Base.Ids.Research.Cp3Packing))
            .AddTransportToUnlock(Mafi.Base.Ids.Transports.FlatConveyorT2)
            .AddTransportToUnlock(Mafi.Base.Ids.Transports.LooseMaterialConveyorT2)
            .BuildAndAdd();

        // Requires ResearchLab4. Besides tier 3 of both belts, this node also unlocks tier 4 pipe.
        registrator.ResearchNodeProtoBuilder.Start(
            "Conveyor belts III",
            Mafi.Base.Ids.Research.ConveyorBeltsT3,
            Mafi.Base.Prototypes.Research.ResearchCosts.ConveyorBeltsT3)
            .Description(
                "Introduces advanced conveyor systems with significantly increased capacity, optimizing material transport for high-demand production lines.")
            .SetGridPosition(116, 10)
            .AddParents(registrator.PrototypesDb.GetOrThrow<ResearchNodeProto>(Mafi.Base.Ids.Research.ResearchLab4))
            .AddTransportToUnlock(Mafi.Base.Ids.Transports.FlatConveyorT3)
            .AddTransportToUnlock(Mafi.Base.Ids.Transports.LooseMaterialConveyorT3)
            .AddTransportToUnlock(Mafi.Base.Ids.Transports.PipeT4)
            .BuildAndAdd();

        // Unlocks 16 zipper entities, which GetZipperIdFor derives from port shape IDs. There is
        // one for each of the four base shapes: flat conveyor, loose material conveyor, pipe and
        // molten metal channel. Each of those four also gets three variant shape IDs, made by
        // appending "_small", "_large" or "_long" to the base ID's string form, so 4 + 4 × 3 = 16.
        // The bare names FlatConveyor, Pipe and so on resolve through the static import of the
        // base port shape IDs.
        registrator.ResearchNodeProtoBuilder.Start(
            "Transports balancing",
            Mafi.Base.Ids.Research.TransportsBalancing,
            Mafi.Base.Prototypes.Research.ResearchCosts.TransportsBalancing)
            .Description(
                "Unlocks advanced transport management tools, allowing precise control over input/output priorities and ratios for optimized conveyor and pipe networks.")
            .SetGridPosition(28, 11)
            .AddParents(registrator.PrototypesDb.GetOrThrow<ResearchNodeProto>(Mafi.Base.Ids.Research.ConveyorBelts))
            .AddLayoutEntityToUnlock(IdsCore.Transports.GetZipperIdFor(Mafi.Base.Ids.IoPortShapes.FlatConveyor))
            .AddLayoutEntityToUnlock(IdsCore.Transports.GetZipperIdFor(Mafi.Base.Ids.IoPortShapes.LooseMaterialConveyor))
            .AddLayoutEntityToUnlock(IdsCore.Transports.GetZipperIdFor(Mafi.Base.Ids.IoPortShapes.Pipe))
            .AddLayoutEntityToUnlock(IdsCore.Transports.GetZipperIdFor(Mafi.Base.Ids.IoPortShapes.MoltenMetalChannel))
            .AddLayoutEntityToUnlock(IdsCore.Transports.GetZipperIdFor(new IoPortShapeProto.ID(FlatConveyor.ToString() + "_small")))
            .AddLayoutEntityToUnlock(IdsCore.Transports.GetZipperIdFor(new IoPortShapeProto.ID(LooseMaterialConveyor.ToString() + "_small")))
            .AddLayoutEntityToUnlock(IdsCore.Transports.GetZipperIdFor(new IoPortShapeProto.ID(Pipe.ToString() + "_small")))
            .AddLayoutEntityToUnlock(IdsCore.Transports.GetZipperIdFor(new IoPortShapeProto.ID(MoltenMetalChannel.ToString() + "_small")))
            .AddLayoutEntityToUnlock(IdsCore.Transports.GetZipperIdFor(new IoPortShapeProto.ID(FlatConveyor.ToString() + "_large")))
            .AddLayoutEntityToUnlock(IdsCore.Transports.GetZipperIdFor(new IoPortShapeProto.ID(LooseMaterialConveyor.ToString() + "_large")))
            .AddLayoutEntityToUnlock(IdsCore.Transports.GetZipperIdFor(new IoPortShapeProto.ID(Pipe.ToString() + "_large")))
            .AddLayoutEntityToUnlock(IdsCore.Transports.GetZipperIdFor(new IoPortShapeProto.ID(MoltenMetalChannel.ToString() + "_large")))
            .AddLayoutEntityToUnlock(IdsCore.Transports.GetZipperIdFor(new IoPortShapeProto.ID(FlatConveyor.ToString() + "_long")))
            .AddLayoutEntityToUnlock(IdsCore.Transports.GetZipperIdFor(new IoPortShapeProto.ID(LooseMaterialConveyor.ToString() + "_long")))
            .AddLayoutEntityToUnlock(IdsCore.Transports.GetZipperIdFor(new IoPortShapeProto.ID(Pipe.ToString() + "_long")))
            .AddLayoutEntityToUnlock(IdsCore.Transports.GetZipperIdFor(new IoPortShapeProto.ID(MoltenMetalChannel.ToString() + "_long")))
            .BuildAndAdd();

        // Rebuilt last, under VehicleAndMining at (0, 10). It unlocks the smelting furnace,
        // caster, charcoal maker and smoke stack, the scrap smelting, iron casting and smoke
        // exhaust recipes, and the first molten metal channel with its mini zipper. The charcoal
        // maker is added with duplicateProductsForRecycling set to true, and the exhaust recipe
        // with a second argument of true.
        registrator.ResearchNodeProtoBuilder.Start(
            "Iron smelting (from scrap)",
            Mafi.Base.Ids.Research.IronSmeltingScrap,
            Mafi.Base.Prototypes.Research.ResearchCosts.IronSmeltingScrap)
            .Description(
                "Unlocks the ability to produce iron from scrap metal, utilizing smelting furnaces and casting machines for resource-efficient production.")
            .AddParents(registrator.PrototypesDb.GetOrThrow<ResearchNodeProto>(Mafi.Base.Ids.Research.VehicleAndMining))
            .SetGridPosition(0, 10)
            .AddMachineToUnlock(Mafi.Base.Ids.Machines.SmeltingFurnaceT1)
            .AddRecipeToUnlock(Mafi.Base.Ids.Recipes.IronSmeltingT1Scrap)
            .AddMachineToUnlock(Mafi.Base.Ids.Machines.Caster)
            .AddMachineToUnlock(Mafi.Base.Ids.Machines.CharcoalMaker, duplicateProductsForRecycling: true)
            .AddRecipeToUnlock(Mafi.Base.Ids.Recipes.IronCasting)
            .AddTransportToUnlock(Mafi.Base.Ids.Transports.MoltenMetalChannel)
            .AddLayoutEntityToUnlock(IdsCore.Transports.GetMiniZipperIdFor(Mafi.Base.Ids.IoPortShapes.MoltenMetalChannel))
            .AddMachineToUnlock(Mafi.Base.Ids.Machines.SmokeStack)
            .AddRecipeToUnlock(Mafi.Base.Ids.Recipes.SmokeStackExhaust, true)
            .BuildAndAdd();
    }
}
