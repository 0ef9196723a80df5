// Stand-in for the game's code annotations (not the game's code): marks a method whose result must be used.
using System;

namespace Mafi
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class MustUseReturnValueAttribute : Attribute
    {
    }
}
