// Stand-in for the game's roads (not the game's code): a road proto holds the lanes it was given.
using System.Collections.Generic;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Prototypes;

namespace Mafi.Core.Roads
{
    public abstract class RoadEntityProtoBase : LayoutEntityProto, IRoadGraphEntityProto
    {
        public RelTile1f MaxVehicleSpeedPerTick { get; }
        public ImmutableArray<RoadLaneSpec> LanesSpecs { get; }
        public ImmutableArray<RoadLaneMetadata> LanesData { get; }
        public ImmutableArray<RoadLaneTrajectory> LanesTrajectories { get; }

        protected RoadEntityProtoBase(ID id, Str strings, EntityLayout layout, EntityCosts costs, RelTile1f maxVehiclesSpeedPerTick,
            ImmutableArray<RoadLaneSpec> lanesSpecs, ImmutableArray<RoadLaneMetadata> lanesData, ImmutableArray<RoadLaneTrajectory> lanesTrajectories, Gfx graphics)
            : base(id, strings, layout, costs, graphics)
        {
            MaxVehicleSpeedPerTick = maxVehiclesSpeedPerTick;
            LanesSpecs = lanesSpecs;
            LanesData = lanesData;
            LanesTrajectories = lanesTrajectories;
        }

        public new class Gfx : LayoutEntityProto.Gfx
        {
            public readonly RelTile3f PrefabOrigin;
            public readonly AngleDegrees1f? YawForGeneratedIcon;

            public Gfx(string prefabPath, ImmutableArray<ToolbarEntryData> categories, RelTile3f prefabOrigin, AngleDegrees1f? yawForGeneratedIcon, bool useInstancedRendering)
                : base(prefabPath, categories)
            {
                PrefabOrigin = prefabOrigin;
                YawForGeneratedIcon = yawForGeneratedIcon;
            }
        }
    }
}
