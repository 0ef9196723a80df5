// Stand-in for the game's checks (not the game's code).
using System;

namespace Mafi
{
    public static class CheckExtensions
    {
        public static T CheckNotNull<T>(this T value, string message = null) where T : class
            => value ?? throw new InvalidOperationException(message ?? $"{typeof(T).Name} is null.");
    }
}
