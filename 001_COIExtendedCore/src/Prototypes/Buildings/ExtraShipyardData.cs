using Mafi;
using Mafi.Core.Buildings.Shipyard;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Mods;
using Mafi.Core.Prototypes;

namespace COIExtended.Core.Prototypes.Buildings
{
    /// <summary>
    /// Registers the advanced shipyard: a larger yard for the ship's cargo that can also send that
    /// cargo out through its output ports (see ShipyardOutputPatch).
    /// </summary>
    internal class ExtraShipyardData : IModData
    {
        public void RegisterData(ProtoRegistrator registrator)
        {
            registrator.PrototypesDb.Add(new ShipyardProto(Ids.Buildings.ShipyardAdvanced,
                Proto.CreateStr(Ids.Buildings.ShipyardAdvanced, "Shipyard II", "A larger shipyard that also unloads the ship's cargo onto transports."),
                registrator.LayoutParser.ParseLayoutOrThrow(
                    "A#>[4][4][4][4][4][4]>#X",
                    "B~>[4][4][4][4][4][4]>~Y",
                    "C@>[4][4][4][4][4][4]>@Z",
                    "   [2][2][2][2][2][2]   "),
                new LayoutEntityProto.Gfx("Assets/Core/Buildings/ShipyardT2.prefab", "Assets/Core/Icons/ShipyardT2.png",
                    registrator.GetCategoriesProtos(Mafi.Base.Ids.ToolbarCategories.Docks)),
                new Quantity(2000)));
        }
    }
}
