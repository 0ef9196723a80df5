// Stand-in for the game's assertions (not the game's code): a failed one is logged as an error.
using System.Collections.Generic;

namespace Mafi
{
    public static class Assert
    {
        public readonly struct Value<T>
        {
            private readonly T m_value;

            public Value(T value) { m_value = value; }

            public void IsNotEqualTo(T other)
            {
                if (EqualityComparer<T>.Default.Equals(m_value, other))
                    Log.Error($"Assertion failed: {m_value} equals {other}.");
            }
        }

        public static Value<T> That<T>(T value) => new Value<T>(value);
    }
}
