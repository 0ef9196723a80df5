// Stand-in for the game's static entities (not the game's code): a rotation by quarter turns, with
// or without a reflection (RawValue 0-3 unreflected, 4-7 reflected).
namespace Mafi.Core.Entities
{
    public readonly struct Transform90RotFlip
    {
        public readonly int RawValue;

        public Transform90RotFlip(int quarterTurns, bool isReflected) { RawValue = ((quarterTurns % 4 + 4) % 4) + (isReflected ? 4 : 0); }

        public int QuarterTurns => RawValue % 4;
        public bool IsReflected => RawValue >= 4;

        /// <summary>Reflects x (when reflected), then turns counter-clockwise.</summary>
        public (double X, double Y) Apply(double x, double y)
        {
            if (IsReflected)
                x = -x;
            for (int i = 0; i < QuarterTurns; i++)
                (x, y) = (-y, x);
            return (x, y);
        }

        public Direction90 Apply(Direction90 direction)
        {
            int index = direction.DirectionIndex;
            if (IsReflected && index % 2 == 0)
                index = (index + 2) % 4;
            return Direction90.FromIndex(index + QuarterTurns);
        }

        public override string ToString() => $"{QuarterTurns * 90}°{(IsReflected ? " reflected" : "")}";
    }
}
