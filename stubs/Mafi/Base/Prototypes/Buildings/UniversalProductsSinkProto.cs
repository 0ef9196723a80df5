// Stand-in for the base game (not the game's code): registers one plain proto for each base id
using Mafi.Core.Mods;
using Mafi.Core.Prototypes;
using Mafi.Core.Entities.Static.Layout;

namespace Mafi.Base.Prototypes.Buildings
{
    /// <summary>A building that destroys any product it receives.</summary>
    public class UniversalProductsSinkProto : LayoutEntityProto
    {
        public UniversalProductsSinkProto(ID id, Str strings, EntityLayout layout, Gfx graphics) : base(id, strings, layout, graphics) { }
    }
}
