// Stand-in for the game's basic types (not the game's code): options, logging and dependency attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

namespace Mafi
{
    public readonly struct Option<T> where T : class
    {
        public static readonly Option<T> None = default;
        private readonly T m_value;

        public Option(T value) { m_value = value; }

        public bool HasValue => m_value != null;
        public bool IsNone => m_value == null;
        public T ValueOrNull => m_value;
        public T Value => m_value ?? throw new InvalidOperationException($"Option<{typeof(T).Name}> has no value.");

        public static implicit operator Option<T>(T value) => new Option<T>(value);

        public static Option<T> Some(T value) => Option.Some(value);

        /// <summary>The value, or none when it is null.</summary>
        public static Option<T> Create(T value) => new Option<T>(value);

        public static implicit operator Option<T>(Option.NoneOption none) => default;
        public static bool operator ==(Option<T> a, Option<T> b) => Equals(a.m_value, b.m_value);
        public static bool operator !=(Option<T> a, Option<T> b) => !Equals(a.m_value, b.m_value);
        public override bool Equals(object obj) => obj is Option<T> other ? this == other : Equals(m_value, obj);
        public override int GetHashCode() => m_value?.GetHashCode() ?? 0;

        public override string ToString() => HasValue ? m_value.ToString() : "None";
    }

    public static class Option
    {
        public static Option<T> Some<T>(T value) where T : class => new Option<T>(value ?? throw new ArgumentNullException(nameof(value)));

        /// <summary>The value, or none when it is null.</summary>
        public static Option<T> Create<T>(T value) where T : class => new Option<T>(value);

        /// <summary>No value, of any option type.</summary>
        public static NoneOption None => default;

        public readonly struct NoneOption
        {
        }
    }
}
