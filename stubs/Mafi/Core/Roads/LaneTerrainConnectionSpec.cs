// Stand-in for the game's roads (not the game's code): a lane end that meets the terrain.
namespace Mafi.Core.Roads
{
    public readonly struct LaneTerrainConnectionSpec
    {
        public readonly RelTile2i Position;
        public readonly int LaneIndex;
        public readonly bool IsLaneStart;

        public LaneTerrainConnectionSpec(RelTile2i position, int laneIndex, bool isLaneStart)
        {
            Position = position;
            LaneIndex = laneIndex;
            IsLaneStart = isLaneStart;
        }

        public override string ToString() => $"lane {LaneIndex} {(IsLaneStart ? "start" : "end")} at {Position}";
    }
}
