// Stand-in for the game's dependency resolver (not the game's code): one instance per type,
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Mafi
{
    public class DependencyResolverBuilder
    {
        public readonly List<Type> RegisteredTypes = new List<Type>();
    }
}
