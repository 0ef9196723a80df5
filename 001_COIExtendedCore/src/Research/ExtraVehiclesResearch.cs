/*
 * Reshapes the vehicle part of the research tree. It adds a node that unlocks synfuel variants of
 * large trucks, excavators and forestry vehicles. It removes the base game's two mega-vehicle
 * nodes and rebuilds them under the same ids, then adds a synfuel mega node and a large-vehicle
 * tier with a hydrogen follow-up. Parents are either node objects returned by BuildAndAdd or nodes
 * looked up with GetOrThrow, so each parent must be registered before the node that names it.
 */
using Mafi;
using Mafi.Base;
using Mafi.Base.Prototypes.Research;
using Mafi.Collections;
using Mafi.Core;
using Mafi.Core.Buildings.Settlements;
using Mafi.Core.Entities.Static;
using Mafi.Core.Mods;
using Mafi.Core.Prototypes;
using Mafi.Core.Research;
using Mafi.Core.UnlockingTree;
using Mafi.Core.Vehicles;
using COIExtended.Base;
using Mafi.Core.Products;

namespace COIExtended.Core.Research;

internal class ExtraVehiclesResearch : IModData
{
    /// <summary>
    /// Steps run top to bottom because later nodes take earlier ones as parents, by object or by
    /// id, and the removals must free their ids before the rebuilt nodes reuse them.
    /// </summary>
    public void RegisterData(ProtoRegistrator registrator)
    {
        // The parent is the synfuel refining node looked up by id, so that node must be registered
        // earlier or GetOrThrow fails here.
        registrator.ResearchNodeProtoBuilder.Start("Synfuel Vehicles", Ids.Research.SynfuelVehicles, ResearchCosts.SynfuelVehicles)
            .Description("This research unlocks synfuel compatibility for heavy-duty vehicles like large trucks, excavators, tree harvesters, and planters, enhancing their efficiency and range. " +
                         "Synfuel-powered vehicles produce fewer emissions while delivering superior performance, optimizing mid-game logistics. " +
                         "It builds on synfuel refining technology, integrating seamlessly into your factory’s transport network.")
            .SetGridPosition((156, 43))
            .AddParents(registrator.PrototypesDb.GetOrThrow<ResearchNodeProto>(Ids.Research.SynfuelRefining))
            .AddVehicleToUnlock(Ids.Vehicles.LargeTruckS.Id)
            .AddVehicleToUnlock(Ids.Vehicles.LargeExcavatorS)
            .AddVehicleToUnlock(Ids.Vehicles.TreeHarvesterT2S)
            .AddVehicleToUnlock(Ids.Vehicles.TreePlanterT1S)
            .BuildAndAdd();
        // Both base mega-vehicle nodes are removed here so their ids can be reused by the Start
        // calls below, with new grid positions, parents and unlock lists.
        registrator.PrototypesDb.RemoveResearchNodeAndParentReferencesOrThrow(Mafi.Base.Ids.Research.VehicleAssembly3);
        registrator.PrototypesDb.RemoveResearchNodeAndParentReferencesOrThrow(Mafi.Base.Ids.Research.VehicleAssembly3H);

        // Rebuilt under the base id and base cost but parented on the fifth research lab. The
        // returned node is kept because both the hydrogen and synfuel mega nodes below use it as
        // their parent.
        var megaVehicles = registrator.ResearchNodeProtoBuilder.Start("Mega vehicles", Mafi.Base.Ids.Research.VehicleAssembly3, Mafi.Base.Prototypes.Research.ResearchCosts.VehicleAssembly3)
            .Description("")
            .SetGridPosition((152, 5))
            .AddParents(registrator.PrototypesDb.GetOrThrow<ResearchNodeProto>(Mafi.Base.Ids.Research.ResearchLab5))
            .AddVehicleToUnlock(Mafi.Base.Ids.Vehicles.TruckT3Loose)
            .AddVehicleToUnlock(Mafi.Base.Ids.Vehicles.TruckT3Fluid)
            .AddVehicleToUnlock(Mafi.Base.Ids.Vehicles.ExcavatorT3)
            .BuildAndAdd();

    // Besides its mega-vehicles parent, it lists the base hydrogen cell research as a required
    // proto.
    var megaVehiclesH = registrator.ResearchNodeProtoBuilder.Start("Hydrogen mega vehicles", Mafi.Base.Ids.Research.VehicleAssembly3H, Mafi.Base.Prototypes.Research.ResearchCosts.VehicleAssembly3H)
        .SetGridPosition((156, 4))
        .AddParents(megaVehicles)
        .AddRequiredProto(Mafi.Base.Ids.Research.HydrogenCell)
        .AddVehicleToUnlock(Mafi.Base.Ids.Vehicles.TruckT3LooseH)
        .AddVehicleToUnlock(Mafi.Base.Ids.Vehicles.TruckT3FluidH)
        .AddVehicleToUnlock(Mafi.Base.Ids.Vehicles.ExcavatorT3H)
        .BuildAndAdd();

    // Synfuel mega vehicles.
    registrator.ResearchNodeProtoBuilder.Start("Synfuel mega vehicles", Ids.Research.VehicleAssembly3S, Mafi.Base.Prototypes.Research.ResearchCosts.VehicleAssembly3H)
        .SetGridPosition((156, 8))
        .AddParents(megaVehicles)
        .Description("Synfuel Mega Vehicles research enables advanced trucks and excavators to utilize synfuel, boosting their capacity and efficiency for large-scale operations. " +
                     "These high-performance vehicles support loose and fluid cargo, streamlining massive logistics tasks. " +
                     "Requiring synfuel refining and mega vehicle research, this upgrade powers late-game factory expansion with reduced environmental impact.")
        .AddRequiredProto(Ids.Research.SynfuelRefining)
        .AddVehicleToUnlock(Ids.Vehicles.TruckT3LooseS.Id)
        .AddVehicleToUnlock(Ids.Vehicles.TruckT3FluidS.Id)
        .AddVehicleToUnlock(Ids.Vehicles.ExcavatorT3S)
        .BuildAndAdd();

    // Parented on the fourth research lab and reusing the base VehicleAssembly3 cost. Besides the
    // diesel large truck and excavator, it unlocks the third-tier fuel station, the vehicle depot
    // and three vehicle-part recipes. The result is kept as the parent of the hydrogen node below.
    var largeVehicles = registrator.ResearchNodeProtoBuilder.Start("Large vehicles", Ids.Research.LargeVehicles, Mafi.Base.Prototypes.Research.ResearchCosts.VehicleAssembly3)
        .Description("Large Vehicles research unlocks a new tier of robust trucks and excavators, positioned between standard trucks and mega vehicles, enhancing logistics capacity. " +
                     "It enables production of advanced vehicle parts and unlocks supporting infrastructure like fuel stations and depots. " +
                     "This upgrade boosts factory transport efficiency, paving the way for large-scale operations.")
        .AddLayoutEntityToUnlock(Mafi.Base.Ids.Buildings.FuelStationT3)
        .AddLayoutEntityToUnlock(Mafi.Base.Ids.Buildings.VehiclesDepotT3)
        .AddVehicleToUnlock(Ids.Vehicles.LargeTruckD.Id)
        .AddVehicleToUnlock(Ids.Vehicles.LargeExcavator)
        .AddProductIcon(Mafi.Base.Ids.Products.VehicleParts3)
        .AddRecipeToUnlock(Mafi.Base.Ids.Recipes.VehicleParts3AssemblyT1, false)
        .AddRecipeToUnlock(Mafi.Base.Ids.Recipes.VehicleParts3AssemblyT2, true)
        .AddRecipeToUnlock(Mafi.Base.Ids.Recipes.VehicleParts3AssemblyT3, true)
        .AddParents(registrator.PrototypesDb.GetOrThrow<ResearchNodeProto>(Mafi.Base.Ids.Research.ResearchLab4))
        .SetGridPosition((116, 4))
        .BuildAndAdd();

    // Parented on the large-vehicles node built just above, and also lists hydrogen cell research
    // as a required proto.
    registrator.ResearchNodeProtoBuilder.Start("Hydrogen large vehicles", Ids.Research.LargeVehiclesH, Mafi.Base.Prototypes.Research.ResearchCosts.VehicleAssembly3H)
        .Description("Hydrogen Large Vehicles research enables large trucks and excavators to run on hydrogen, offering improved efficiency and reduced emissions. " +
                     "Building on hydrogen cell technology, these vehicles enhance transport performance for mid-to-large-scale factory logistics. " +
                     "This upgrade optimizes resource movement, complementing the large vehicles tier with sustainable power.")
        .AddRequiredProto(Mafi.Base.Ids.Research.HydrogenCell)
        .AddVehicleToUnlock(Ids.Vehicles.LargeExcavatorH)
        .AddVehicleToUnlock(Ids.Vehicles.LargeTruckH.Id)
        .AddParents(largeVehicles)
        .SetGridPosition((120, 4))
        .BuildAndAdd();
    }
}
