// Stand-in for the game's directions (not the game's code): one of the four axis directions.
namespace Mafi
{
    public readonly struct Direction90 : System.IEquatable<Direction90>
    {
        public static readonly Direction90 PlusX = new Direction90(0);
        public static readonly Direction90 PlusY = new Direction90(1);
        public static readonly Direction90 MinusX = new Direction90(2);
        public static readonly Direction90 MinusY = new Direction90(3);

        private static readonly string[] s_names = { "+X", "+Y", "-X", "-Y" };

        public readonly int DirectionIndex;

        private Direction90(int index) { DirectionIndex = index; }

        public static Direction90 FromIndex(int index) => new Direction90((index % 4 + 4) % 4);

        public RelTile2i Vector => new RelTile2i(DirectionIndex == 0 ? 1 : DirectionIndex == 2 ? -1 : 0, DirectionIndex == 1 ? 1 : DirectionIndex == 3 ? -1 : 0);

        public Direction90 Inverse => new Direction90((DirectionIndex + 2) % 4);

        public bool Equals(Direction90 other) => DirectionIndex == other.DirectionIndex;
        public override bool Equals(object obj) => obj is Direction90 other && Equals(other);
        public override int GetHashCode() => DirectionIndex;
        public static bool operator ==(Direction90 a, Direction90 b) => a.Equals(b);
        public static bool operator !=(Direction90 a, Direction90 b) => !a.Equals(b);
        public override string ToString() => s_names[DirectionIndex];
    }
}
