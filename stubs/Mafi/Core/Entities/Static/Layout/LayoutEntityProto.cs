// Stand-in for the game's layout entities (not the game's code): a layout keeps the lines it was parsed from.
using System;
using System.Linq;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Prototypes;

namespace Mafi.Core.Entities.Static.Layout
{
    public class LayoutEntityProto : EntityProto
    {
        public readonly EntityLayout Layout;
        public readonly Gfx Graphics;

        /// <summary>The ports of its layout.</summary>
        public ImmutableArray<Mafi.Core.Ports.Io.IoPortTemplate> Ports => Layout.Ports;

        public LayoutEntityProto(Proto.ID id, Str strings, EntityLayout layout, Gfx graphics) : base(id, strings)
        {
            Layout = layout;
            Graphics = graphics;
        }

        public class Gfx
        {
            public readonly string PrefabPath;
            public readonly ImmutableArray<ToolbarEntryData> Categories;

            public Gfx(string prefabPath, ImmutableArray<ToolbarEntryData>? categories = null)
            {
                PrefabPath = prefabPath;
                Categories = categories ?? ImmutableArray<ToolbarEntryData>.Empty;
            }

            public override string ToString() => $"{PrefabPath}, categories {Categories}";
        }
    }
}
