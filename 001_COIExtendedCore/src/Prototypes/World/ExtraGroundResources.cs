/*
 * Registers a virtual product for gas in the ground and a fracking well that mines it. The product
 * goes in first because the well's builder refers to it by id through SetMinedProduct. The well's
 * cost, power draw, toolbar category, layout and prefab are fixed values passed through one
 * builder chain, which BuildAndAdd ends.
 */
using COIExtended.Core.Entities.FrackingWell;
using Mafi;
using Mafi.Core.Mods;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;

namespace COIExtended.Core.Prototypes.World;

/// <summary>
/// Registers natural gas as a resource in the ground (found where oil is, see LoadedMapStateManager)
/// and the fracking well that pumps it up as fuel gas.
/// </summary>
internal class ExtraGroundResources : IModData
{
    public void RegisterData(ProtoRegistrator registrator)
    {
        ProductProto.ID gasId = Ids.Products.VirtualFuelGas;
        // The virtual product has no prefab (Option None), only an icon borrowed from the base
        // game's fuel gas.
        registrator.PrototypesDb.Add(new VirtualResourceProductProto(gasId, Proto.CreateStr(gasId, "Natural gas (in ground)",
            "Gas trapped in the rock around oil deposits; a fracking well pumps it up."),
            new ProductProto.Gfx(Option<string>.None, "Assets/Base/Products/Icons/FuelGas.svg")));

        new FrackingWellProtoBuilder(registrator)
            .Start("Fracking well", "natural gas", Ids.Machines.FrackingWell)
            .Description("Pumps water into the rock to free the natural gas around oil deposits and brings it up as fuel gas.")
            .SetCost(Costs.Machines.FrackingWell)
            .SetElectricityConsumption(400.Kw())
            .SetCategories(Mafi.Base.Ids.ToolbarCategories.Oil_Distillation)
            .SetLayout(
                "A@>[3][3][3]>@X",
                "   [3][5][3]   ",
                "   [3][3][3]   ")
            .SetMinedProduct(gasId)
            .NotifyWhenBelow(20.Percent())
            .SetPrefabPath("Assets/Core/Buildings/FrackingWell.prefab")
            .BuildAndAdd();
    }
}
