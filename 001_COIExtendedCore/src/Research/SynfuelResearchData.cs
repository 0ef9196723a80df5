/*
 * Registers seven research nodes for the synfuel branch of the research tree. Each node is built
 * by one fluent chain that sets its name, ID, cost, description, grid position, parents and
 * unlocks, then adds it with BuildAndAdd. Parents are fetched from the prototype database by ID
 * when each chain runs. For that reason Synfuel Refining, which later nodes here name as a parent,
 * has to be added before them.
 */
using Mafi.Base;
using Mafi.Core.Mods;
using Mafi.Core.Research;
using static COIExtended.Core.Ids;

namespace COIExtended.Core.Research;

/// <summary>
/// Has no state of its own; everything happens inside RegisterData, which receives the registrator
/// through the IModData contract.
/// </summary>
internal class SynfuelResearchData : IModData
{

    public void RegisterData(ProtoRegistrator registrator)
    {
        // Hangs off the base game's hydrogen reforming node and unlocks two cracking recipes but
        // no machine. Grid position (92, 9) puts it well left of the other nodes here, which sit
        // at x 148 and beyond.
        registrator.ResearchNodeProtoBuilder.Start(
            "Oil Hydrocracking",
            Ids.Research.HydrocrackingOil,
            ResearchCosts.HydrocrackingOil)
            .Description(
                "Oil Hydrocracking research unlocks recipes to break down heavy and medium oil into lighter fuels using hydrogen. It transforms heavy oil into medium oil and medium oil into light oil, boosting fuel production efficiency. This process streamlines your factory’s ability to create versatile hydrocarbons for advanced energy needs.")
            .SetGridPosition(92, 9)
            .AddRecipeToUnlock(Recipes.HeavyOilToMediumCracking)
            .AddRecipeToUnlock(Recipes.MediumOilToLightCracking)
            .AddParents(registrator.PrototypesDb.GetOrThrow<ResearchNodeProto>(Mafi.Base.Ids.Research.HydrogenReforming))
            .BuildAndAdd();

        // Added before the boiler, cargo ship, locomotive and rocket nodes, because each of those
        // looks this node up by ID as a parent. Moving this chain lower would make those lookups
        // run before the node exists. It unlocks the refinery building together with every recipe
        // assigned to that machine.
        registrator.ResearchNodeProtoBuilder.Start(
            "Synfuel Refining",
            Ids.Research.SynfuelRefining,
            ResearchCosts.SynfuelRefining)
            .Description(
                "Synfuel Refining research enables the Synfuel Refinery to convert crude oil, hydrogen, and steam into high-energy synfuel liquid or gas. It produces valuable byproducts like sour water and fuel gas, supporting diverse industrial applications. This unlocks a powerful fuel source for late-game factory expansion.")
            .SetGridPosition(148, 47)
            .AddParents(registrator.PrototypesDb.GetOrThrow<ResearchNodeProto>(Mafi.Base.Ids.Research.ResearchLab5))
            .AddAllRecipesOfMachineToUnlock(Ids.Machines.SynfuelRefinery)
            .AddMachineToUnlock(Ids.Machines.SynfuelRefinery)
            .BuildAndAdd();

        // Takes ResearchLab5 as its parent, the same as Synfuel Refining, instead of depending on
        // it. x 156 places it 8 grid units right of the refining node at x 148. It unlocks only
        // the generator machine.
        registrator.ResearchNodeProtoBuilder.Start(
            "Synfuel Generator",
            Ids.Research.SynfuelGenerator,
            ResearchCosts.SynfuelGenerator)
            .Description(
                "Synfuel Generator research unlocks generators that burn synfuel liquid to produce 12 MW of electricity with minimal exhaust. These compact machines deliver high-efficiency power, ideal for scaling up your factory’s energy grid. It’s a key step for robust, high-output power production.")
            .SetGridPosition(156, 47)
            .AddParents(registrator.PrototypesDb.GetOrThrow<ResearchNodeProto>(Mafi.Base.Ids.Research.ResearchLab5))
            .AddMachineToUnlock(Ids.Machines.SynfuelGenerator)
            .BuildAndAdd();

        // Has two parents: the base super pressure steam node and Synfuel Refining. Both are
        // looked up inside this chain, so the refining node must already be added. It unlocks the
        // boiler and all recipes of that machine.
        registrator.ResearchNodeProtoBuilder.Start(
            "High-Pressure Boiler",
            Ids.Research.HighPressureBoiler,
            ResearchCosts.HighPressureBoilers)
            .Description(
                "High-Pressure Boiler research unlocks advanced boilers that burn various fuels with super steam for superior steam generation. These boilers optimize heat production, powering distillation and other high-demand processes. It boosts factory efficiency with enhanced steam output for late-game operations.")
            .SetGridPosition(164, 35)
            .AddParents(
                registrator.PrototypesDb.GetOrThrow<ResearchNodeProto>(Mafi.Base.Ids.Research.SuperPressSteam),
                registrator.PrototypesDb.GetOrThrow<ResearchNodeProto>(Ids.Research.SynfuelRefining))
            .AddMachineToUnlock(Ids.Machines.HighPressureBoiler)
            .AddAllRecipesOfMachineToUnlock(Ids.Machines.HighPressureBoiler)
            .BuildAndAdd();

        // Requires only Synfuel Refining and adds no unlock entries through the builder.
        registrator.ResearchNodeProtoBuilder.Start(
            "Synfuel Cargo Ships",
            Ids.Research.SynfuelCargoShips,
            ResearchCosts.SynfuelCargoShips)
            .Description(
                "Synfuel Cargo Ships research allows cargo ships to run on synfuel, enabling cleaner and more efficient maritime transport. These ships maintain high cargo capacity while reducing emissions, streamlining global trade routes. It enhances your factory’s ability to move resources across the world map.")
            .SetGridPosition(156, 51)
            .AddParents(registrator.PrototypesDb.GetOrThrow<ResearchNodeProto>(Ids.Research.SynfuelRefining))
            .BuildAndAdd();

        // Unlocks the synfuel locomotive and its fuel station layout entity in the same node, so
        // the two become available together.
        registrator.ResearchNodeProtoBuilder.Start("Synfuel Locomotives",
            Ids.Research.SynfuelLocomotives,
            ResearchCosts.SynfuelLocomotives)
            .Description(
                "Synfuel Locomotives research enables trains to use synfuel, powering cleaner and more efficient rail transport. These locomotives offer robust cargo capacity with reduced environmental impact, optimizing your rail network. It strengthens factory logistics with eco-friendly, high-performance trains.")
            .SetGridPosition(156, 39)
            .AddParents(registrator.PrototypesDb.GetOrThrow<ResearchNodeProto>(Ids.Research.SynfuelRefining))
            .AddVehicleToUnlock(Trains.LocomotiveT1SynfuelLiquid)
            .AddLayoutEntityToUnlock(TrainTracks.TrainStationFuelSynfuel)
            .BuildAndAdd();

        // The base Rocket II node is fetched into a local once and passed below as the second
        // parent.
        var rocket2Parent = registrator.PrototypesDb.GetOrThrow<ResearchNodeProto>(Mafi.Base.Ids.Research.Rocket2);
        // Needs both Synfuel Refining and Rocket II. The unlock is not the rocket ID itself but
        // the transporter vehicle ID that GetRocketTransporterId derives from CargoRocketT3.
        // SetRequireSpacePoints marks the node as needing space points.
        registrator.ResearchNodeProtoBuilder.Start(
            "Rocket III",
            Ids.Research.SynfuelRockets,
            ResearchCosts.SynfuelRockets)
            .Description(
                "Rocket III research unlocks advanced synfuel-powered cargo rockets for high-capacity space transport. Building on prior rocket technology, these rockets deliver massive payloads with greater efficiency.")
            .SetGridPosition(172, 22)
            .AddParents(
                registrator.PrototypesDb.GetOrThrow<ResearchNodeProto>(Ids.Research.SynfuelRefining),
                rocket2Parent)
            .AddVehicleToUnlock(Mafi.Base.Ids.Rockets.GetRocketTransporterId(Rockets.CargoRocketT3))
            .SetRequireSpacePoints()
            .BuildAndAdd();
    }
}
