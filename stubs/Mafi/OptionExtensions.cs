// Stand-in for the game's basic types (not the game's code): options, logging and dependency attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

namespace Mafi
{
    public static class OptionExtensions
    {
        public static Option<T> SomeOption<T>(this T value) where T : class => Option.Some(value);
    }
}
