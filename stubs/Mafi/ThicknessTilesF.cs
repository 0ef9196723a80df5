// Stand-in for the game's thickness in tiles (not the game's code).
namespace Mafi
{
    public readonly struct ThicknessTilesF
    {
        public static readonly ThicknessTilesF Zero = default;

        public readonly Fix32 Value;

        public ThicknessTilesF(Fix32 value) { Value = value; }

        public override string ToString() => $"{Value} tiles";
    }
}
