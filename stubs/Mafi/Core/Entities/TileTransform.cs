// Stand-in for the game's static entities (not the game's code): where a placed entity stands, how
// it is turned and whether it is reflected.
namespace Mafi.Core.Entities
{
    public readonly struct TileTransform
    {
        public readonly Tile3i Position;
        public readonly Transform90RotFlip Transform90RotFlip;

        public TileTransform(Tile3i position, Transform90RotFlip transform90RotFlip = default)
        {
            Position = position;
            Transform90RotFlip = transform90RotFlip;
        }

        /// <summary>A point of the layout (relative to its origin) on the map.</summary>
        public Tile3i Transform(RelTile3i point)
        {
            var (x, y) = Transform90RotFlip.Apply(point.X, point.Y);
            return new Tile3i(Position.X + (int)x, Position.Y + (int)y, Position.Z + point.Z);
        }

        public bool IsReflected => Transform90RotFlip.IsReflected;

        public override string ToString() => $"{Position} {Transform90RotFlip}";
    }
}
