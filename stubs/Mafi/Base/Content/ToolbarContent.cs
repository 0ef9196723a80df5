// Stand-in for the base game's content (not the game's code): the toolbar categories the mods use.
using Mafi.Core.Mods;
using Mafi.Core.Prototypes;

namespace Mafi.Base.Content
{
    public class ToolbarContent : IModData
    {
        public void RegisterData(ProtoRegistrator registrator)
        {
            foreach (Proto.ID id in new[] { Ids.ToolbarCategories.Storages })
                registrator.PrototypesDb.Add(new ToolbarCategoryProto(id, Proto.CreateStr(id, id.Value)));
        }
    }
}
