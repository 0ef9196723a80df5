// Stand-in for the game's directions (not the game's code): one of the four axis directions.
namespace Mafi
{
    public readonly struct Direction90
    {
        public static readonly Direction90 PlusX = new Direction90(0);
        public static readonly Direction90 PlusY = new Direction90(1);
        public static readonly Direction90 MinusX = new Direction90(2);
        public static readonly Direction90 MinusY = new Direction90(3);

        private static readonly string[] s_names = { "+X", "+Y", "-X", "-Y" };

        public readonly int DirectionIndex;

        private Direction90(int index) { DirectionIndex = index; }

        public Direction90 Inverse => new Direction90((DirectionIndex + 2) % 4);

        public override string ToString() => s_names[DirectionIndex];
    }
}
