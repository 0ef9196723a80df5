// Stand-in for the game's tile distances (not the game's code): a length in tiles.
namespace Mafi
{
    public readonly struct RelTile1f
    {
        public readonly Fix32 Value;

        public RelTile1f(Fix32 value) { Value = value; }

        public override string ToString() => $"{Value} tiles";
    }
}
