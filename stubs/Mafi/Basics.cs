// Stand-in for the game's basic types (not the game's code): options, logging and dependency attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

namespace Mafi
{
    public readonly partial struct Option<T> where T : class
    {
        public static readonly Option<T> None = default;
        private readonly T m_value;

        public Option(T value) { m_value = value; }

        public bool HasValue => m_value != null;
        public bool IsNone => m_value == null;
        public T ValueOrNull => m_value;
        public T Value => m_value ?? throw new InvalidOperationException($"Option<{typeof(T).Name}> has no value.");

        public static implicit operator Option<T>(T value) => new Option<T>(value);

        public override string ToString() => HasValue ? m_value.ToString() : "None";
    }

    public static partial class Option
    {
        public static Option<T> Some<T>(T value) where T : class => new Option<T>(value ?? throw new ArgumentNullException(nameof(value)));
        public static Option<T> None<T>() where T : class => Option<T>.None;
    }

    public static partial class OptionExtensions
    {
        public static Option<T> SomeOption<T>(this T value) where T : class => Option.Some(value);
    }

    /// <summary>The game's log; the host points Output at its console.</summary>
    public static partial class Log
    {
        public static TextWriter Output = Console.Out;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Info(string message) => Output.WriteLine(message);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Warning(string message) => Output.WriteLine("Warning: " + message);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Error(string message) => Output.WriteLine("Error: " + message);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Exception(Exception e, string message) => Output.WriteLine($"Exception: {message}: {e.Message}");
    }

    public enum RegistrationMode
    {
        AsSelf,
        AsAllInterfaces,
        AsEverything,
    }

    /// <summary>Marks a class that the game constructs once, at load, through its resolver.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class GlobalDependencyAttribute : Attribute
    {
        public readonly RegistrationMode RegistrationMode;
        public readonly bool OnlyInDebug;
        public readonly bool OnlyInDevOnly;

        public GlobalDependencyAttribute(RegistrationMode registrationMode, bool onlyInDebug = false, bool onlyInDevOnly = false)
        {
            RegistrationMode = registrationMode;
            OnlyInDebug = onlyInDebug;
            OnlyInDevOnly = onlyInDevOnly;
        }
    }

    public static partial class CollectionsExtensions
    {
        public static Mafi.Collections.Lyst<T> ToLyst<T>(this IEnumerable<T> items) => new Mafi.Collections.Lyst<T>(items);
    }
}
