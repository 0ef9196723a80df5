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

        /// <summary>Registers a type that the game then constructs through the resolver.</summary>
        public Registration RegisterDependency<T>()
        {
            RegisteredTypes.Add(typeof(T));
            return new Registration();
        }

        /// <summary>How a registered type is offered; the stand-in resolves every type as itself and its interfaces.</summary>
        public class Registration
        {
            public void AsSelf() { }
            public void AsAllInterfaces() { }
            public void AsEverything() { }
        }
    }
}
