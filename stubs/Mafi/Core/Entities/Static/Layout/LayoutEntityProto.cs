// Stand-in for the game's layout entities (not the game's code): a layout keeps the lines it was parsed from.
using System;
using System.Collections.Generic;
using System.Linq;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Prototypes;

namespace Mafi.Core.Entities.Static.Layout
{
    /// <summary>
    /// Keeps only the layout, costs, graphics and next tier. The long constructor drops its other
    /// arguments. Gfx keeps only the prefab, categories and icon, so a hitbox, color or visualized
    /// layers passed to it are not kept.
    /// </summary>
    public class LayoutEntityProto : EntityProto, IProtoWithUpgrade
    {
        public EntityLayout Layout { get; private set; }
        public Gfx Graphics { get; }

        /// <summary>The proto that this one upgrades to, when it has one.</summary>
        public Option<LayoutEntityProto> NextTier { get; private set; }

        public void SetNextTierIndirect(LayoutEntityProto nextTier) => NextTier = nextTier;

        /// <summary>The ports of its layout.</summary>
        public ImmutableArray<Mafi.Core.Ports.Io.IoPortTemplate> Ports => Layout.Ports;

        public LayoutEntityProto(Proto.ID id, Str strings, EntityLayout layout, Gfx graphics) : base(id, strings)
        {
            Layout = layout;
            Graphics = graphics;
        }

        public LayoutEntityProto(Proto.ID id, Str strings, EntityLayout layout, EntityCosts costs, Gfx graphics) : base(id, strings, costs)
        {
            Layout = layout;
            Graphics = graphics;
        }

        /// <summary>The full form; what it says beyond the layout, costs and graphics is kept by the game only.</summary>
        public LayoutEntityProto(Proto.ID id, Str strings, EntityLayout layout, EntityCosts costs, Gfx graphics, Duration? constructionDurationPerProduct,
            Upoints? boostCost, bool cannotBeBuiltByPlayer, bool cannotBeReflected, bool doNotCheckVehicleGoalHeightRange, bool a, bool b, bool c,
            Percent? d, ThicknessTilesF? e, IEnumerable<Tag> tags)
            : this(id, strings, layout, costs, graphics) { }

        /// <summary>The overlays (such as the terrain under the entity) shown while it is placed.</summary>
        public class VisualizedLayers
        {
            public static readonly VisualizedLayers Empty = new VisualizedLayers();
        }

        public class Gfx
        {
            public readonly string PrefabPath;
            public readonly ImmutableArray<ToolbarEntryData> Categories;
            public string IconPath { get; private set; }
            public bool IconIsCustom { get; private set; }

            public Gfx(string prefabPath, ImmutableArray<ToolbarEntryData>? categories = null)
            {
                PrefabPath = prefabPath;
                Categories = categories ?? ImmutableArray<ToolbarEntryData>.Empty;
            }

            public Gfx(string prefabPath, string iconPath, ImmutableArray<ToolbarEntryData>? toolbarCategories)
                : this(prefabPath, toolbarCategories)
            {
                IconPath = iconPath;
            }

            public Gfx(string prefabPath, RelTile3f customHitboxSize, Option<string> customIconPath, ColorRgba? color, bool a,
                object b, ImmutableArray<ToolbarEntryData>? categories, bool c, bool d, object e, object f, ImmutableArray<string> g,
                object h, int i, bool j, bool k, object l, bool m)
                : this(prefabPath, categories)
            {
                IconPath = customIconPath.ValueOrNull;
                IconIsCustom = customIconPath.HasValue;
            }

            public Gfx(string prefabPath, RelTile3f prefabOrigin, Option<string> customIconPath, ColorRgba color, bool hideBlockedPortsIcon,
                VisualizedLayers? visualizedLayers, ImmutableArray<ToolbarEntryData>? categories, bool a, bool b, string c,
                IReadOnlyDictionary<string, string> d, ImmutableArray<string> e, int f, bool g, AngleDegrees1f? h)
                : this(prefabPath, categories)
            {
                IconPath = customIconPath.ValueOrNull;
                IconIsCustom = customIconPath.HasValue;
            }

            public override string ToString() => $"{PrefabPath}, categories {Categories}" + (IconPath == null ? "" : $", icon {IconPath}");
        }
    }
}
