// Stand-in for the base game's content (not the game's code): the toolbar categories the mods use,
// one for each id of the base and core toolbar categories.
using System.Linq;
using System.Reflection;
using Mafi.Core;
using Mafi.Core.Mods;
using Mafi.Core.Prototypes;

namespace Mafi.Base.Content
{
    public class ToolbarContent : IModData
    {
        public void RegisterData(ProtoRegistrator registrator)
        {
            var fields = typeof(Ids.ToolbarCategories).GetFields(BindingFlags.Public | BindingFlags.Static)
                .Concat(typeof(IdsCore.ToolbarCategories).GetFields(BindingFlags.Public | BindingFlags.Static));
            foreach (Proto.ID id in fields.Select(f => (Proto.ID)f.GetValue(null)))
                registrator.PrototypesDb.Add(new ToolbarCategoryProto(id, Proto.CreateStr(id, id.Value)));
        }
    }
}
