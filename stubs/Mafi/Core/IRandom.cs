// Stand-in for the game's random source (not the game's code).
namespace Mafi.Core
{
    public interface IRandom
    {
        /// <summary>A number from 0 to maxValue - 1.</summary>
        int NextInt(int maxValue);

        /// <summary>A number from 0 up to (not including) 1.</summary>
        float NextFloat();
    }
}
