// Stand-in for the game's sorter prototype (not the game's code): what it was given.
using Mafi.Core.Entities.Static;
using Mafi.Core.Entities.Static.Layout;

namespace Mafi.Core.Factory.Sorters
{
    public class SorterProto : StaticEntityProto
    {
        public SorterProto(ID id, Str strings, EntityLayout layout, Gfx graphics) : base(id, strings, layout, graphics) { }
    }
}
