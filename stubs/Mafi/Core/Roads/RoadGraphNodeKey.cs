// Stand-in for the game's roads (not the game's code): a node of the road graph, where lanes meet.
namespace Mafi.Core.Roads
{
    public readonly struct RoadGraphNodeKey
    {
        public readonly Vector2f Position;
        public readonly RoadGraphNodeDirection Direction;
        public readonly RoadLaneType LaneType;

        private RoadGraphNodeKey(Vector2f position, RoadGraphNodeDirection direction, RoadLaneType laneType)
        {
            Position = position;
            Direction = direction;
            LaneType = laneType;
        }

        public static RoadGraphNodeKey FromPosition(Vector2f position, RoadGraphNodeDirection direction, RoadLaneType laneType)
            => new RoadGraphNodeKey(position, direction, laneType);

        public override string ToString() => $"{LaneType} at {Position} towards {Direction}";
    }
}
