// Stand-in for the game's basic helpers (not the game's code): the value of a nullable, or an error.
using System;

namespace Mafi
{
    public static class NullableExtensions
    {
        public static T ValueOrThrow<T>(this T? value, string error = null) where T : struct
            => value ?? throw new InvalidOperationException(error ?? $"No {typeof(T).Name}.");
    }
}
