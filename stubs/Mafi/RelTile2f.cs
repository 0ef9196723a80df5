// Stand-in for the game's tile coordinates (not the game's code): a relative position in 2D.
namespace Mafi
{
    public readonly struct RelTile2f
    {
        public readonly RelTile1f X;
        public readonly RelTile1f Y;

        public RelTile2f(RelTile1f x, RelTile1f y)
        {
            X = x;
            Y = y;
        }

        public RelTile2f(int x, int y) : this(new RelTile1f(Fix32.FromInt(x)), new RelTile1f(Fix32.FromInt(y))) { }

        public static RelTile2f FromMeters(float x, float y) => new RelTile2f(x.Meters(), y.Meters());

        public override string ToString() => $"({X}, {Y})";
    }
}
