// Stand-in for the game's mini balancer prototype (not the game's code): what it was given.
using Mafi.Core.Entities.Static;
using Mafi.Core.Entities.Static.Layout;

namespace Mafi.Core.Factory.Zippers
{
    public class MiniZipperProto : StaticEntityProto
    {
        public MiniZipperProto(ID id, Str strings, EntityLayout layout, Gfx graphics) : base(id, strings, layout, graphics) { }
    }
}
