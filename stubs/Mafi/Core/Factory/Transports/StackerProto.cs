// Stand-in for the game's stackers (not the game's code): a building that dumps what conveyors
// bring onto the terrain; holds what it was given.
using System.Collections.Generic;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Entities;
using Mafi.Core.Entities.Static;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Prototypes;

namespace Mafi.Core.Factory.Transports
{
    /// <summary>
    /// Stores every constructor argument except tags in a readonly field. Only id, strings, layout
    /// and graphics go on to StaticEntityProto. Its nested Gfx keeps just the particles and passes
    /// fixed values for most base arguments.
    /// </summary>
    public class StackerProto : StaticEntityProto
    {
        public readonly EntityCosts Costs;
        public readonly Electricity ConsumedPowerPerTick;
        public readonly ThicknessTilesI MinDumpOffset;
        public readonly RelTile3i DumpHeadRelPos;
        public readonly Duration DumpDelay;
        public readonly Duration DumpPeriod;
        public readonly ThicknessTilesI DefaultDumpingHeight;

        public StackerProto(ID id, Str strings, EntityLayout layout, EntityCosts costs, Electricity consumedPowerPerTick, ThicknessTilesI minDumpOffset,
            RelTile3i dumpHeadRelPos, Duration dumpDelay, Duration dumpPeriod, Gfx graphics, ThicknessTilesI defaultDumpingHeight, IEnumerable<Tag> tags)
            : base(id, strings, layout, graphics)
        {
            Costs = costs;
            ConsumedPowerPerTick = consumedPowerPerTick;
            MinDumpOffset = minDumpOffset;
            DumpHeadRelPos = dumpHeadRelPos;
            DumpDelay = dumpDelay;
            DumpPeriod = dumpPeriod;
            DefaultDumpingHeight = defaultDumpingHeight;
        }

        public new class Gfx : LayoutEntityProto.Gfx
        {
            public readonly ImmutableArray<ParticlesParams> Particles;

            public Gfx(string prefabPath, RelTile3f prefabOrigin, Option<string> customIconPath, ImmutableArray<ParticlesParams> particles,
                ImmutableArray<EmissionParams> emissions, Option<string> soundPrefabPath, ColorRgba color, bool a, bool b,
                VisualizedLayers visualizedLayers, ImmutableArray<ToolbarEntryData> categories)
                : base(prefabPath, prefabOrigin, customIconPath, null, false, null, categories, false, false, null, null,
                    ImmutableArray<string>.Empty, null, int.MaxValue, false, false, null, false)
            {
                Particles = particles;
            }
        }
    }
}
