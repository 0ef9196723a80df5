// Stand-in for the game's mod interfaces (not the game's code).
using System;
using System.Collections.Generic;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Prototypes;

namespace Mafi.Core.Console
{
    /// <summary>Marks a method that the game's console offers by its name.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ConsoleCommandAttribute : Attribute
    {
        public ConsoleCommandAttribute() { }

        public ConsoleCommandAttribute(bool flag1, bool flag2, string name, string description) { }
    }
}
