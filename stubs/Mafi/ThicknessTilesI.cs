// Stand-in for the game's thickness in tiles (not the game's code): whole tiles.
namespace Mafi
{
    public readonly struct ThicknessTilesI
    {
        public readonly int Value;

        public ThicknessTilesI(int value) { Value = value; }

        public override string ToString() => $"{Value} tiles";
    }

    public static class ThicknessTilesIExtensions
    {
        public static ThicknessTilesI TilesThick(this int tiles) => new ThicknessTilesI(tiles);
    }
}
