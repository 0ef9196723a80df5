// Stand-in for the game's mod interfaces (not the game's code).
using System;
using System.Collections.Generic;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Prototypes;

namespace Mafi.Core.Mods
{
    /// <summary>A mod that only registers prototypes.</summary>
    public abstract class DataOnlyMod : IMod
    {
        public abstract string Name { get; }
        public abstract int Version { get; }
        public bool IsUiOnly => false;
        public Option<IConfig> ModConfig => Option<IConfig>.None;
        public abstract void RegisterPrototypes(ProtoRegistrator registrator);
        public virtual void RegisterDependencies(DependencyResolverBuilder depBuilder, ProtosDb protosDb, bool gameWasLoaded) { }
        public virtual void EarlyInit(DependencyResolver resolver) { }
        public virtual void Initialize(DependencyResolver resolver, bool gameWasLoaded) { }
    }
}
