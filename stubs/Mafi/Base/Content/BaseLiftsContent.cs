// Stand-in for the base game's content (not the game's code), run after the port shapes: a plain lift
// of the base game that carries flat conveyor products three tiles up.
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Factory.Lifts;
using Mafi.Core.Mods;
using Mafi.Core.Prototypes;

namespace Mafi.Base.Content
{
    public class BaseLiftsContent : IModData
    {
        public void RegisterData(ProtoRegistrator registrator)
        {
            registrator.PrototypesDb.Add(new LiftProto(Ids.Buildings.LiftFlat, Proto.CreateStr(Ids.Buildings.LiftFlat, "Lift"),
                registrator.LayoutParser.ParseLayoutOrThrow("A#>[1]>#X"), new LayoutEntityProto.Gfx("Assets/Base/Transports/LiftFlat.prefab"),
                new RelTile1i(3)));
        }
    }
}
