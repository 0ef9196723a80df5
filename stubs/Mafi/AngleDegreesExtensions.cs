// Stand-in for the game's angles (not the game's code): angles from fractional degrees.
namespace Mafi
{
    public static class AngleDegreesExtensions
    {
        public static AngleDegrees1f Degrees(this float degrees) => AngleDegrees1f.FromRadians(degrees * System.MathF.PI / 180f);
        public static AngleDegrees1f Degrees(this double degrees) => AngleDegrees1f.FromRadians((float)degrees * System.MathF.PI / 180f);
    }
}
