/*
 * Registers one prototype, the satellite control center, with its 5x4 layout, its costs and its
 * place under the general power toolbar category.
 */
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Mods;
using Mafi.Core.Prototypes;

namespace COIExtended.Core.Prototypes.Buildings.SatelliteControlCenter;

/// <summary>
/// Registers the satellite control center, unlocked by the satellite network research.
/// </summary>
internal class SatelliteControlCenterData : IModData
{
    public void RegisterData(ProtoRegistrator registrator)
    {
        // Per the layout strings, the edge tiles have height 4 and the three-by-two middle block
        // has height 5. Costs come from the Costs table entry of the same name.
        registrator.PrototypesDb.Add(new SatelliteControlCenterProto(
            Ids.Buildings.SatelliteControlCenter,
            Proto.CreateStr(Ids.Buildings.SatelliteControlCenter, "Satellite control center",
                "Deploys the satellites that rockets brought to orbit into the satellite network, by hand or automatically up to a target count."),
            registrator.LayoutParser.ParseLayoutOrThrow("[4][4][4][4][4]", "[4][5][5][5][4]", "[4][5][5][5][4]", "[4][4][4][4][4]"),
            Costs.Buildings.SatelliteControlCenter.MapToEntityCosts(registrator),
            new LayoutEntityProto.Gfx("Assets/Base/Buildings/SatelliteControlCenter.prefab", "Assets/Core/Icons/SatelliteControlCenter.png",
                registrator.GetCategoriesProtos(Mafi.Base.Ids.ToolbarCategories.Power_General))));
    }
}
