// Stand-in for the game's lift prototype (not the game's code): what it was given.
using Mafi.Core.Entities.Static;
using Mafi.Core.Entities.Static.Layout;

namespace Mafi.Core.Factory.Lifts
{
    public class LiftProto : StaticEntityProto
    {
        /// <summary>How many tiles the lift carries products up (negative: down).</summary>
        public readonly RelTile1i HeightDelta;

        public LiftProto(ID id, Str strings, EntityLayout layout, Gfx graphics, RelTile1i heightDelta)
            : base(id, strings, layout, graphics)
        {
            HeightDelta = heightDelta;
        }
    }
}
