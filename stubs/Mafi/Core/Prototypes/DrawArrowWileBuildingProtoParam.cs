// Stand-in for the game's prototypes (not the game's code): the arrow drawn while the player places the proto.
namespace Mafi.Core.Prototypes
{
    public class DrawArrowWileBuildingProtoParam : IProtoParam
    {
        public readonly float Scale;
        public readonly float Offset;

        public DrawArrowWileBuildingProtoParam(float scale, float offset)
        {
            Scale = scale;
            Offset = offset;
        }

        public override string ToString() => $"arrow {Scale}, {Offset}";
    }
}
