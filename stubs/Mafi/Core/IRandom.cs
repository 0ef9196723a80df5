// Stand-in for the game's random source (not the game's code).
namespace Mafi.Core
{
    public interface IRandom
    {
        /// <summary>A number from 0 to maxValue - 1.</summary>
        int NextInt(int maxValue);

        /// <summary>A number from minValue to maxValue - 1.</summary>
        int NextInt(int minValue, int maxValue);

        /// <summary>Shuffles count items of the array from start.</summary>
        void Shuffle<T>(T[] array, int start, int count);

        /// <summary>A number from 0 up to (not including) 1.</summary>
        float NextFloat();
    }
}
