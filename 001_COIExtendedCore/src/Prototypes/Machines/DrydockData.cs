using COIExtended.Core.Machines.CargoShipDrydock;
using Mafi;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Factory.Machines;
using Mafi.Core.Mods;
using Mafi.Core.Prototypes;

namespace COIExtended.Core.Prototypes.Machines;

/// <summary>
/// Registers the cargo ship drydock and the recipe that builds a cargo ship. The ship goes out
/// through no port: it lands in the virtual cargo ship queue that DrydockManager hands on to the
/// cargo depots.
/// </summary>
internal class DrydockData : IModData
{
    public void RegisterData(ProtoRegistrator registrator)
    {
        var layout = registrator.LayoutParser.ParseLayoutOrThrow(
            "   [2][2][2][2][2][2][2][2][2][2]",
            "A#>[2][1][1][1][1][1][1][1][1][1]",
            "B#>[2][1][1][1][1][1][1][1][1][1]",
            "C#>[2][1][1][1][1][1][1][1][1][1]",
            "   [2][2][2][2][2][2][2][2][2][2]");
        var drydock = registrator.PrototypesDb.Add(new CargoShipDrydockProto(Ids.Machines.CargoShipDrydock,
            Proto.CreateStr(Ids.Machines.CargoShipDrydock, "Cargo ship drydock",
                "Builds cargo ships from steel, mechanical parts and electronics. Each ship built joins the fleet that serves the cargo depots."),
            layout, 1.Mw(), Costs.Machines.CargoShipDrydock.MapToEntityCosts(registrator),
            new MachineProto.Gfx("Assets/Core/Buildings/CargoShipDrydock.prefab",
                registrator.GetCategoriesProtos(Mafi.Base.Ids.ToolbarCategories.Docks))));

        registrator.RecipeProtoBuilder.Start("Cargo ship assembly", Ids.Recipes.CargoShipAssembly, drydock)
            .AddInput(200, Mafi.Base.Ids.Products.Steel, "A")
            .AddInput(60, Mafi.Base.Ids.Products.MechanicalParts, "B")
            .AddInput(20, Mafi.Base.Ids.Products.Electronics2, "C")
            .SetDuration(10.Minutes())
            .AddOutput("VIRTUAL", Ids.Products.CargoShipsQueue, 1.Quantity())
            .BuildAndAdd();
    }
}
