// Stand-in for the game's layout entities (not the game's code): a layout keeps the lines it was parsed from.
using System;
using System.Linq;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Prototypes;

namespace Mafi.Core.Entities
{
    /// <summary>A prototype of something the player can place.</summary>
    public partial class EntityProto : Proto
    {
        public EntityProto(ID id, Str strings) : base(id, strings) { }
    }
}

namespace Mafi.Core.Entities.Static.Layout
{
    public partial class EntityLayout
    {
        public readonly ImmutableArray<string> Lines;

        public EntityLayout(ImmutableArray<string> lines) { Lines = lines; }

        public override string ToString() => string.Join(" / ", Lines.Select(l => l.Trim()));
    }

    public partial class LayoutParser
    {
        public EntityLayout ParseLayoutOrThrow(params string[] lines)
        {
            if (lines.Length == 0 || lines.Any(l => l.Length != lines[0].Length))
                throw new ArgumentException("Layout lines must be non-empty and of one length.");
            return new EntityLayout(ImmutableArray.Create(lines));
        }
    }

    public partial class LayoutEntityProto : EntityProto
    {
        public readonly EntityLayout Layout;
        public readonly Gfx Graphics;

        public LayoutEntityProto(ID id, Str strings, EntityLayout layout, Gfx graphics) : base(id, strings)
        {
            Layout = layout;
            Graphics = graphics;
        }

        public partial class Gfx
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
