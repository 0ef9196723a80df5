// Stand-in for the game's basic types (not the game's code): options, logging and dependency attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

namespace Mafi
{
    /// <summary>The game's log; the host points Output at its console.</summary>
    public static class Log
    {
        public static TextWriter Output = Console.Out;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Info(string message) => Output.WriteLine(message);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Debug(string message) => Output.WriteLine("Debug: " + message);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Warning(string message) => Output.WriteLine("Warning: " + message);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Error(string message) => Output.WriteLine("Error: " + message);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Exception(Exception e, string message) => Output.WriteLine($"Exception: {message}: {e.Message}");
    }
}
