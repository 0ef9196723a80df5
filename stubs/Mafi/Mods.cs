// Stand-in for the game's mod interfaces (not the game's code).
using System;
using System.Collections.Generic;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Prototypes;

namespace Mafi.Core.Mods
{
    public partial interface IConfig { }

    public partial interface IModData
    {
        void RegisterData(ProtoRegistrator registrator);
    }

    public partial interface IMod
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

    /// <summary>A mod that only registers prototypes.</summary>
    public abstract partial class DataOnlyMod : IMod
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

    public partial class ProtoRegistrator
    {
        public ProtosDb PrototypesDb { get; }
        public LayoutParser LayoutParser { get; } = new LayoutParser();

        public ProtoRegistrator(ProtosDb protosDb)
        {
            PrototypesDb = protosDb;
        }

        public void RegisterData<T>() where T : IModData, new() => new T().RegisterData(this);

        public ImmutableArray<ToolbarEntryData> GetCategoriesProtos(params Proto.ID[] ids)
        {
            var protos = new List<ToolbarEntryData>();
            foreach (Proto.ID id in ids)
                protos.Add(new ToolbarEntryData(PrototypesDb.GetOrThrow<ToolbarCategoryProto>(id)));
            return ImmutableArray.Create(protos.ToArray());
        }
    }
}

namespace Mafi.Core
{
    /// <summary>The game's core part, handed to mods that depend on it.</summary>
    public partial class CoreMod : Mafi.Core.Mods.DataOnlyMod
    {
        public override string Name => "Core";
        public override int Version => 1;
        public override void RegisterPrototypes(Mafi.Core.Mods.ProtoRegistrator registrator) { }
    }
}

namespace Mafi.Core.Console
{
    /// <summary>Marks a method that the game's console offers by its name.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed partial class ConsoleCommandAttribute : Attribute
    {
        public ConsoleCommandAttribute() { }
    }
}
