using Mafi;
using Mafi.Core.Buildings.Settlements;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Mods;
using Mafi.Core.Prototypes;

namespace COIExtended.Core.Prototypes.Buildings
{
    /// <summary>
    /// Registers the blank settlement decoration: a plain plot that fills a gap in a settlement.
    /// It gives no unity bonus at first; once the third housing research is done, the loaded-save
    /// repairs raise its bonus to one (see LoadedSaveManager).
    /// </summary>
    internal class ExtraSettlementDecorationsData : IModData
    {
        public void RegisterData(ProtoRegistrator registrator)
        {
            registrator.PrototypesDb.Add(new SettlementDecorationModuleProto(Ids.Decorations.SettlementBlank,
                Proto.CreateStr(Ids.Decorations.SettlementBlank, "Settlement plot (blank)", "An empty, tidy plot that fills a gap in a settlement."),
                registrator.LayoutParser.ParseLayoutOrThrow("[1][1][1]", "[1][1][1]", "[1][1][1]"),
                Costs.Buildings.RetainingWall.MapToEntityCosts(registrator),
                new LayoutEntityProto.Gfx("Assets/Core/Settlements/SettlementBlank.prefab", "Assets/Core/Icons/SettlementBlank.png",
                    registrator.GetCategoriesProtos(Mafi.Base.Ids.ToolbarCategories.Housing)),
                Upoints.Zero));
        }
    }
}
