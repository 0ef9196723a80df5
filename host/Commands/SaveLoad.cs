// The host's save and load: the game saved through the mods' serializers, and loaded as the game
// does (the mods start again with their saved configs and state, then Initialize(gameWasLoaded: true)).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Mafi.Core.Mods;
using Mafi.Core.Simulation;
using Mafi.Serialization;

namespace GameHost
{
    public sealed partial class Game
    {
        [HostCommand("save", "save <file>", "save the game through the mods' serializers")]
        private void save(string[] args, string file)
        {
            object[] configs = Mods.Where(m => m.ModConfig.HasValue).Select(m => (object)m.ModConfig.Value).ToArray();
            object[] state = Resolver.AllInstances.Distinct().Where(i => !(i is IMod) && !configs.Contains(i) && isSavedWithGame(i.GetType())).ToArray();
            var resolved = new HashSet<object>(Resolver.AllInstances.Except(state).Except(configs), ReferenceEqualityComparer.Instance);
            using (FileStream stream = File.Create(file))
            {
                var writer = new BlobWriter(stream, resolved.Contains);
                writeSaved(writer, configs);
                writeSaved(writer, state);
            }
            Console.WriteLine($"Saved {file}: {configs.Length} configs, {state.Length} objects of the game's state, step {Resolver.Resolve<SimLoopEvents>().CurrentStep}.");
        }

        [HostCommand("load", "load <file>", "load a saved game; the mods initialize with gameWasLoaded = true")]
        private void load(string[] args, string file)
        {
            var stream = new MemoryStream(File.ReadAllBytes(file));
            Resolver = new Mafi.DependencyResolver();
            ProtosDb = new Mafi.Core.Prototypes.ProtosDb();
            Mods = new List<IMod>();
            start(m_parts, m_isDefaultSet, new BlobReader(stream, Resolver));
            Console.WriteLine($"Loaded {file}: step {Resolver.Resolve<SimLoopEvents>().CurrentStep}, day {Resolver.Resolve<Calendar>().CurrentDay}.");
        }

        /// <summary>A class the game saves with its state: it has a serializer of its own, or a generated one.</summary>
        private static bool isSavedWithGame(Type type)
            => type.GetCustomAttribute<GenerateSerializerAttribute>() != null
            || type.GetMethod("Serialize", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic, new[] { type, typeof(BlobWriter) }) != null;

        private static void writeSaved(BlobWriter writer, object[] objects)
        {
            writer.WriteInt(objects.Length);
            foreach (object obj in objects)
                writer.WriteGeneric(obj);
            writer.Flush();
        }

        /// <summary>Reads what writeSaved wrote: each object goes to the resolver, then their data is read.</summary>
        private void readSaved(BlobReader reader)
        {
            int count = reader.ReadInt();
            for (int i = 0; i < count; i++)
                register(reader.ReadGenericAs<object>());
            reader.ReadQueued();
        }

        private T register<T>(T instance)
        {
            Resolver.RegisterInstance(instance);
            return instance;
        }
    }
}
