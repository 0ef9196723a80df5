// Stand-in for the game's mod interfaces (not the game's code).
using System;
using System.Collections.Generic;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Prototypes;

namespace Mafi.Core.Mods
{
    public interface IMod
    {
        string Name { get; }
        int Version { get; }
        bool IsUiOnly { get; }
        Option<IConfig> ModConfig { get; }
        void RegisterPrototypes(ProtoRegistrator registrator);
        void RegisterDependencies(DependencyResolverBuilder depBuilder, ProtosDb protosDb, bool gameWasLoaded);
        void EarlyInit(DependencyResolver resolver);
        void Initialize(DependencyResolver resolver, bool gameWasLoaded);
    }
}
