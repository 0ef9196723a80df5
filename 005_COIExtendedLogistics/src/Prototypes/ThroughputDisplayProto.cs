/*
 * Prototype for a laid-out static entity that builds ThroughputDisplay entities and carries its
 * own Gfx type. That Gfx type adds a sign object path to the standard layout graphics.
 */
using Mafi;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Entities;
using Mafi.Core.Entities.Static;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Prototypes;
using System;
using System.Collections.Generic;
using COIExtended.Logistics.Entities;

namespace COIExtended.Logistics.Prototypes
{
    /// <summary>
    /// Layout proto with no construction costs. Its graphics are also kept in a field of the
    /// derived type.
    /// </summary>
    public class ThroughputDisplayProto : LayoutEntityProto
    {
        /// <summary>
        /// Same object as the graphics passed to the base constructor, typed as this class's Gfx so
        /// SignObjectPath can be read without a cast.
        /// </summary>
        public readonly Gfx Graphics;

        /// <summary>
        /// Entity type that entities built from this proto are created as.
        /// </summary>
        public override Type EntityType {
            get {
                return typeof(ThroughputDisplay);
            }
        }

        public ThroughputDisplayProto(StaticEntityProto.ID id, Proto.Str strings, EntityLayout layout, Gfx graphics)
          : base(id, strings, layout, EntityCosts.None, graphics, new Duration?(), new Upoints?(), false, false, false, false, true, false, new Percent?(), new ThicknessTilesF?(), (IEnumerable<Tag>)null) {
            this.Graphics = graphics;
        }

        /// <summary>
        /// Layout graphics extended with a sign object path. The remaining base arguments are fixed
        /// to empty or default values.
        /// </summary>
        public class Gfx : LayoutEntityProto.Gfx {
            public readonly string SignObjectPath;
            public static readonly ThroughputDisplayProto.Gfx Empty;

            public Gfx(
              string prefabPath,
              string signObjectPath,
              Mafi.RelTile3f prefabOrigin = default(Mafi.RelTile3f),
              Option<string> customIconPath = default(Option<string>),
              ColorRgba color = default(ColorRgba),
              bool hideBlockedPortsIcon = false,
              LayoutEntityProto.VisualizedLayers? visualizedLayers = null,
              ImmutableArray<ToolbarEntryData>? categories = null)
              : base(prefabPath, prefabOrigin, customIconPath, color, hideBlockedPortsIcon, visualizedLayers, categories, false, false, (string)null, (IReadOnlyDictionary<string, string>)null, new ImmutableArray<string>(), int.MaxValue, false, new AngleDegrees1f?()) {
                this.SignObjectPath = signObjectPath;
            }
            /// <summary>
            /// Creates the shared Empty instance once, with both the prefab and the sign path set
            /// to "EMPTY".
            /// </summary>
            static Gfx() {
                Empty = new ThroughputDisplayProto.Gfx("EMPTY", "EMPTY");
            }
        }
    }

}
