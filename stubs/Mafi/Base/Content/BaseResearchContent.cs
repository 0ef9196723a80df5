// Stand-in for the base game's content (not the game's code): one research node for each base
// research id, in a row, with no parents or unlocks.
using System.Reflection;
using Mafi.Core.Mods;
using Mafi.Core.Prototypes;
using Mafi.Core.Research;

namespace Mafi.Base.Content
{
    public class BaseResearchContent : IModData
    {
        public void RegisterData(ProtoRegistrator registrator)
        {
            int column = 0;
            foreach (FieldInfo field in typeof(Ids.Research).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                var id = (ResearchNodeProto.ID)field.GetValue(null);
                if (registrator.PrototypesDb.Get(id).IsNone)
                    registrator.ResearchNodeProtoBuilder.Start(field.Name, id, 2).SetGridPosition(4 * column++, 0).BuildAndAdd();
            }
        }
    }
}
