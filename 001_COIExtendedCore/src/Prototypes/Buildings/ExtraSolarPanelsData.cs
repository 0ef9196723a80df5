using Mafi;
using Mafi.Base.Prototypes.Machines.PowerGenerators;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Mods;
using Mafi.Core.Prototypes;

namespace COIExtended.Core.Prototypes.Buildings
{
    /// <summary>
    /// Registers a third solar panel tier built from mono-crystalline cells, which gives more power
    /// per tile than the base panels.
    /// </summary>
    internal class ExtraSolarPanelsData : IModData
    {
        public void RegisterData(ProtoRegistrator registrator)
        {
            registrator.PrototypesDb.Add(new SolarElectricityGeneratorProto(Ids.Buildings.SolarPanelT3,
                Proto.CreateStr(Ids.Buildings.SolarPanelT3, "Solar panel III", "Mono-crystalline solar panels that give more power per tile."),
                registrator.LayoutParser.ParseLayoutOrThrow("[1][1][1][1]", "[1][1][1][1]", "[1][1][1][1]", "[1][1][1][1]"),
                Costs.Buildings.SolarPanelT3.MapToEntityCosts(registrator), 320.Kw(),
                new LayoutEntityProto.Gfx("Assets/Core/Buildings/SolarPanelT3.prefab", "Assets/Core/Icons/SolarPanelT3.png",
                    registrator.GetCategoriesProtos(Mafi.Base.Ids.ToolbarCategories.Power_General))));
        }
    }
}
