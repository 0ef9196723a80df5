using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Entities.Static;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Prototypes;

namespace COIExtended.Core.Factory.ThroughputDisplay
{
    /// <summary>
    /// A layout entity with no cost that makes Core's ThroughputDisplay counter: its ports come from
    /// the layout, and its graphics name the sign that shows the count.
    /// </summary>
    public class ThroughputDisplayProto : LayoutEntityProto
    {
        /// <summary>
        /// The derived Gfx, so SignObjectPath stays reachable without a cast.
        /// </summary>
        public new readonly Gfx Graphics;

        public ThroughputDisplayProto(StaticEntityProto.ID id, Proto.Str strings, EntityLayout layout, Gfx graphics)
            : base(id, strings, layout, graphics)
        {
            Graphics = graphics;
        }

        public new class Gfx : LayoutEntityProto.Gfx
        {
            public readonly string SignObjectPath;

            public Gfx(string prefabPath, string signObjectPath, ImmutableArray<ToolbarEntryData>? categories = null)
                : base(prefabPath, categories)
            {
                SignObjectPath = signObjectPath;
            }
        }
    }
}
