// Stand-in for the game's random sources (not the game's code): each one seeded from the game's
// seed and the seed string asked for, the same in every run.
using System;

namespace Mafi.Core
{
    public class RandomProvider
    {
        private readonly int m_gameSeed;

        public RandomProvider(int gameSeed = 0) { m_gameSeed = gameSeed; }

        public IRandom GetNonSimRandomFor(object owner, string seed) => new SeededRandom(m_gameSeed ^ StableHash(seed));

        /// <summary>The simulation's random source for an owner, seeded from the game's seed and the owner's type.</summary>
        public IRandom GetSimRandomFor(object owner) => new SeededRandom(m_gameSeed ^ StableHash(owner.GetType().FullName));

        /// <summary>The simulation's random source for an owner and a seed string of its own.</summary>
        public IRandom GetSimRandomFor(object owner, string seed) => new SeededRandom(m_gameSeed ^ StableHash(owner.GetType().FullName + seed));

        /// <summary>FNV-1a over the characters: the same number in every process.</summary>
        public static int StableHash(string text)
        {
            unchecked
            {
                int hash = (int)2166136261;
                foreach (char c in text ?? "")
                    hash = (hash ^ c) * 16777619;
                return hash;
            }
        }

        private sealed class SeededRandom : IRandom
        {
            private readonly Random m_random;

            public SeededRandom(int seed) { m_random = new Random(seed); }

            public int NextInt(int maxValue) => m_random.Next(maxValue);

            public int NextInt(int minValue, int maxValue) => m_random.Next(minValue, maxValue);

            public void Shuffle<T>(T[] array, int start, int count) => m_random.Shuffle(array.AsSpan(start, count));

            public float NextFloat() => (float)m_random.NextDouble();
        }
    }
}
