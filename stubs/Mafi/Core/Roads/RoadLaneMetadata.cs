// Stand-in for the game's roads (not the game's code): the ends of a lane, relative to its entity.
namespace Mafi.Core.Roads
{
    public readonly struct RoadLaneMetadata
    {
        public readonly Vector2f StartPosition;
        public readonly RoadGraphNodeDirection StartDirection;
        public readonly RoadLaneType StartType;
        public readonly Vector2f EndPosition;
        public readonly RoadGraphNodeDirection EndDirection;
        public readonly RoadLaneType EndType;

        public RoadLaneMetadata(Vector2f startPosition, RoadGraphNodeDirection startDirection, RoadLaneType startType,
            Vector2f endPosition, RoadGraphNodeDirection endDirection, RoadLaneType endType)
        {
            StartPosition = startPosition;
            StartDirection = startDirection;
            StartType = startType;
            EndPosition = endPosition;
            EndDirection = endDirection;
            EndType = endType;
        }

        public override string ToString() => $"{StartType} {StartPosition} -> {EndType} {EndPosition}";
    }
}
