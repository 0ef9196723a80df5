// The host's game: builds the stand-in game, loads the mods as the game does and runs console commands.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Mafi;
using Mafi.Base;
using Mafi.Core;
using Mafi.Core.Console;
using Mafi.Core.Entities;
using Mafi.Core.Mods;
using Mafi.Core.Prototypes;
using Mafi.Core.Simulation;
using Mafi.Serialization;
using Mafi.Unity;

namespace GameHost
{
    /// <summary>A command of the host's console, found on the game's methods (args, rest of the line).</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class HostCommandAttribute : Attribute
    {
        public readonly string Name;
        public readonly string Usage;
        public readonly string Description;

        public HostCommandAttribute(string name, string usage, string description)
        {
            Name = name;
            Usage = usage;
            Description = description;
        }
    }

    public sealed partial class Game
    {
        /// <summary>The mod parts the host knows, by the name typed on its command line.</summary>
        public static readonly IReadOnlyDictionary<string, string> Parts = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            ["Core"] = "COIExtended.Core.CoreModExtended, COIExtended.Core",
            ["ItemSink"] = "COIExtended.ItemSink.ItemSink, COIExtended.ItemSink",
            ["StoragePlus"] = "COIExtended.StoragePlus.StoragePlus, COIExtended.StoragePlus",
            ["Tweaks"] = "COIExtended.Tweaks.TweaksExtended, COIExtended.Tweaks",
            ["Logistics"] = "COIExtended.Logistics.Logistics, COIExtended.Logistics",
        };

        public static readonly string[] DefaultParts = { "Core", "ItemSink", "StoragePlus", "Tweaks" };

        public DependencyResolver Resolver { get; private set; } = new DependencyResolver();
        public ProtosDb ProtosDb { get; private set; } = new ProtosDb();
        public List<IMod> Mods { get; private set; } = new List<IMod>();
        /// <summary>The game's entities (made by the resolver when first asked for, or loaded with the game).</summary>
        public EntitiesManager EntitiesManager => Resolver.Resolve<EntitiesManager>();
        public UnlockedProtosDb UnlockedProtosDb { get; private set; }
        public string StartOutput { get; private set; }

        private readonly List<(object Target, MethodInfo Method)> m_commands = new List<(object, MethodInfo)>();
        private string[] m_parts;
        private bool m_isDefaultSet;

        private Game() { }

        /// <summary>Starts a game with the parts named (the default set when none is).</summary>
        public static Game Start(params string[] parts)
        {
            // Like a fresh process of the game: no patch of an earlier game stays, nor Core's record of
            // the categories it applied. A game loaded or begun within this one keeps its patches, as in the game.
            new HarmonyLib.Harmony("GameHost").UnpatchAll();
            Type.GetType(Parts["Core"])?.GetProperty("HarmonyManager")?.SetValue(null, null);
            var game = new Game();
            game.StartOutput = game.capture(() => game.start(parts.Length == 0 ? DefaultParts : parts, parts.Length == 0));
            return game;
        }

        /// <param name="save">A saved game to load (its mods' configs, then the game's state), or null for a new game.</param>
        /// <param name="seed">A new game's seed, which seeds the game's random sources; null to leave them as they are.</param>
        private void start(string[] parts, bool isDefaultSet, BlobReader save = null, string seed = null)
        {
            m_parts = parts;
            m_isDefaultSet = isDefaultSet;
            bool loaded = save != null;
            // 1. The stand-in game and the base game's protos.
            var registrator = new ProtoRegistrator(ProtosDb);
            Resolver.RegisterInstance(ProtosDb);
            Resolver.RegisterInstance(registrator);
            followUiRoot();
            var gameMods = new IMod[] { new CoreMod(), new BaseMod(), new UnityMod() };
            foreach (IMod mod in gameMods)
            {
                Resolver.RegisterInstance(mod);
                mod.RegisterPrototypes(registrator);
            }

            // The mods' configs, from the save and loaded whole (their after-load steps too), handed to their constructors.
            if (loaded)
            {
                readSaved(save);
                save.FinishLoading();
            }

            // 2. The mods' entry classes, through the resolver.
            foreach (string part in parts)
            {
                Type type = Parts.TryGetValue(part, out string typeName) ? Type.GetType(typeName) : null;
                if (type == null)
                {
                    Console.WriteLine(Parts.ContainsKey(part) ? $"Part {part} is not built yet{(isDefaultSet ? "; skipped" : "")}." : $"Unknown part {part}; parts: {string.Join(", ", Parts.Keys)}.");
                    continue;
                }
                var mod = (IMod)Resolver.Instantiate(type);
                Resolver.RegisterInstance(mod);
                Mods.Add(mod);
            }

            // 3. Prototypes, dependencies, global dependencies, then init.
            foreach (IMod mod in Mods)
            {
                int before = ProtosDb.All().Count();
                mod.RegisterPrototypes(registrator);
                Console.WriteLine($"Loaded {mod.Name} v{mod.Version}: {ProtosDb.All().Count() - before} protos added.");
            }
            var builder = new DependencyResolverBuilder();
            Resolver.RegisterInstance(builder);
            foreach (IMod mod in Mods)
                mod.RegisterDependencies(builder, ProtosDb, loaded);
            // The game's state (with the mods' saved managers): loaded from the save, or new.
            if (loaded)
                readSaved(save);
            UnlockedProtosDb = Resolver.AllInstances.OfType<UnlockedProtosDb>().FirstOrDefault() ?? register(new UnlockedProtosDb(ProtosDb));
            if (!loaded)
            {
                register(new SimLoopEvents());
                register(new Mafi.Core.Simulation.Calendar());
            }
            // A registered dependency is built when something asks for it (Core asks for its save repairs only when a game is loaded).
            // The game's own services that live from the load on (the stand-in's global dependencies), then the mods'; the UI side's come later.
            Type[] globals = typeof(GlobalDependencyAttribute).Assembly.GetTypes().Concat(Mods.SelectMany(m => m.GetType().Assembly.GetTypes())).Where(isGlobal).ToArray();
            foreach (Type type in globals.Where(t => !isUiSide(t)))
                construct(type);
            save?.FinishLoading();
            foreach (IMod mod in Mods)
                mod.EarlyInit(Resolver);
            foreach (IMod mod in Mods)
                mod.Initialize(Resolver, loaded);
            // A new game begins with its world map; a loaded one has its own.
            if (!loaded)
                beginWorldMap(seed);
            // The UI side comes after, as in the game: the Unity-side services and what the mods build on them (inspectors, windows).
            foreach (Type type in globals.Where(isUiSide))
                construct(type);
            findCommands();
        }

        /// <summary>A Unity-side type, or one that derives from, implements or takes one.</summary>
        private static bool isUiSide(Type type)
        {
            static bool isUnity(Type t) => (t.Namespace ?? "").StartsWith("Mafi.Unity") || (t.Namespace ?? "").StartsWith("UnityEngine");
            for (Type t = type; t != null; t = t.BaseType)
                if (isUnity(t))
                    return true;
            return type.GetInterfaces().Any(isUnity) || type.GetConstructors().SelectMany(c => c.GetParameters()).Any(p => isUnity(p.ParameterType));
        }

        private static bool isGlobal(Type type)
            => !type.IsAbstract && !type.ContainsGenericParameters
            && (type.GetCustomAttribute<GlobalDependencyAttribute>() != null || commandMethods(type).Any());

        private static IEnumerable<MethodInfo> commandMethods(Type type)
            => type.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                .Where(m => m.GetCustomAttribute<ConsoleCommandAttribute>() != null);

        private void construct(Type type)
        {
            try
            {
                Resolver.Resolve(type);
            }
            catch (Exception e)
            {
                Console.WriteLine($"Error: could not construct {type.Name}: {e.Message}");
            }
        }

        private void findCommands()
        {
            m_commands.Clear();
            var modAssemblies = Mods.Select(m => m.GetType().Assembly).ToHashSet();
            foreach (object instance in Resolver.AllInstances.Distinct().Where(i => modAssemblies.Contains(i.GetType().Assembly)))
                foreach (MethodInfo method in commandMethods(instance.GetType()))
                    m_commands.Add((instance, method));
        }

        /// <summary>Runs one console line and returns what it printed.</summary>
        public string Run(string line)
        {
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                return "";
            return capture(() =>
            {
                try
                {
                    run(words[0], words.Skip(1).ToArray(), line.Trim().Substring(words[0].Length).Trim());
                }
                catch (Exception e)
                {
                    Exception inner = e is TargetInvocationException t && t.InnerException != null ? t.InnerException : e;
                    // Like the game's console, a command that fails is logged as an error.
                    Log.Error($"{inner.GetType().Name}: {inner.Message}");
                    if (Environment.GetEnvironmentVariable("HOST_TRACE") != null) Console.WriteLine(inner.StackTrace);
                }
            });
        }

        private void run(string command, string[] args, string rest)
        {
            MethodInfo hostCommand = hostCommands().FirstOrDefault(m => m.GetCustomAttribute<HostCommandAttribute>().Name == command.ToLowerInvariant());
            if (hostCommand != null)
            {
                hostCommand.Invoke(this, new object[] { args, rest });
                return;
            }
            var found = m_commands.FirstOrDefault(c => string.Equals(c.Method.Name, command, StringComparison.OrdinalIgnoreCase));
            if (found.Method == null)
            {
                Console.WriteLine($"Unknown command '{command}'. Type help for the commands.");
                return;
            }
            ParameterInfo[] parameters = found.Method.GetParameters();
            object[] values = parameters.Select((p, i) => i < args.Length ? convert(args[i], p.ParameterType)
                : p.HasDefaultValue ? p.DefaultValue : p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null).ToArray();
            object result = found.Method.Invoke(found.Method.IsStatic ? null : found.Target, values);
            Console.WriteLine(result != null ? $"{found.Method.Name}: {result}" : $"{found.Method.Name}: done.");
        }

        private static IEnumerable<MethodInfo> hostCommands()
            => typeof(Game).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic)
                .Where(m => m.GetCustomAttribute<HostCommandAttribute>() != null);

        private static object convert(string text, Type type)
        {
            if (type == typeof(string))
                return text;
            if (type.IsEnum)
                return Enum.Parse(type, text, true);
            if (type == typeof(Proto.ID))
                return new Proto.ID(text);
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        [HostCommand("help", "help", "the commands, with every mod console command found")]
        private void printHelp(string[] args, string rest)
        {
            Console.WriteLine("Commands:");
            foreach (HostCommandAttribute command in hostCommands().Select(m => m.GetCustomAttribute<HostCommandAttribute>()))
                Console.WriteLine($"  {command.Usage,-26} {command.Description}");
            Console.WriteLine("Mod console commands:");
            foreach (var (target, method) in m_commands.OrderBy(c => c.Method.Name))
            {
                string parameters = string.Join(" ", method.GetParameters().Select(p => $"<{p.Name}>"));
                Console.WriteLine($"  {method.Name} {parameters}".TrimEnd() + $"   ({target.GetType().Name})");
            }
        }

        [HostCommand("protos", "protos [text]", "registered protos whose type or id contains text, with what they hold")]
        private void printProtos(string[] args, string text)
        {
            int count = 0;
            foreach (Proto proto in ProtosDb.All())
            {
                if (text.Length > 0 && proto.Id.Value.IndexOf(text, StringComparison.OrdinalIgnoreCase) < 0
                    && proto.GetType().Name.IndexOf(text, StringComparison.OrdinalIgnoreCase) < 0)
                    continue;
                count++;
                bool unlocked = UnlockedProtosDb.IsUnlocked(proto);
                Console.WriteLine($"{proto.Id} ({proto.GetType().Name}) \"{proto.Strings.Name}\" {(unlocked ? "unlocked" : "locked")}");
                foreach (var (name, value) in members(proto))
                    Console.WriteLine($"    {name}: {value}");
            }
            Console.WriteLine($"{count} protos.");
        }

        /// <summary>What an object holds: its public fields and properties, below those of the type given (Proto's own by default).</summary>
        public static IEnumerable<(string Name, string Value)> members(object obj, Type below = null)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public;
            foreach (MemberInfo member in obj.GetType().GetMembers(flags))
            {
                if (member.DeclaringType.IsAssignableFrom(below ?? typeof(Proto)))
                    continue;
                object value;
                try
                {
                    if (member is FieldInfo field)
                        value = field.GetValue(obj);
                    else if (member is PropertyInfo property && property.GetIndexParameters().Length == 0)
                        value = property.GetValue(obj);
                    else
                        continue;
                }
                catch (Exception)
                {
                    continue;
                }
                yield return (member.Name, Format(value));
            }
        }

        public static string Format(object value)
        {
            switch (value)
            {
                case null:
                    return "none";
                case string s:
                    return s;
                case IEnumerable items when value.GetType().GetMethod("ToString", Type.EmptyTypes).DeclaringType == typeof(object)
                                          || value.GetType().IsGenericType:
                    return "[" + string.Join(", ", items.Cast<object>().Take(20).Select(Format)) + "]";
                case IFormattable f:
                    return f.ToString(null, CultureInfo.InvariantCulture);
                default:
                    return value.ToString();
            }
        }

        private string capture(Action action)
        {
            var writer = new StringWriter();
            TextWriter oldOut = Console.Out;
            TextWriter oldLog = Log.Output;
            Console.SetOut(writer);
            Log.Output = writer;
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(oldOut);
                Log.Output = oldLog;
            }
            return writer.ToString();
        }
    }
}
