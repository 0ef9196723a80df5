// The host's new game: the seed is typed where the new-game window asks for one, the game starts anew
// (the mods registered again), then the world map comes from the registered IWorldMapGenerator.
using System;
using System.Collections.Generic;
using System.Linq;
using Mafi;
using Mafi.Core.Mods;
using Mafi.Core.Prototypes;
using Mafi.Core;
using Mafi.Unity.UiToolkit.Component;
using Mafi.Core.World;
using Mafi.Core.World.Entities;

namespace GameHost
{
    public sealed partial class Game
    {
        [HostCommand("newgame", "newgame [seed]", "a new game; its world map comes from the registered IWorldMapGenerator")]
        private void newGame(string[] args, string rest)
        {
            string seed = args.Length > 0 ? args[0] : Guid.NewGuid().ToString("N").Substring(0, 12);
            if (args.Length > 0)
                Console.WriteLine(enterSeedInNewGameWindow(seed)
                    ? $"Seed {seed} typed in the new game window's seed field."
                    : "The new game window has no seed field; the seed seeds the game's random sources only.");
            // As the game does, the new game starts anew: its mods registered again, with the settings chosen before it.
            Resolver = new DependencyResolver();
            ProtosDb = new ProtosDb();
            Mods = new List<IMod>();
            start(m_parts, m_isDefaultSet, seed: seed);
            if (m_worldMapGenerator == null)
            {
                Console.WriteLine("No world map generator is registered.");
                return;
            }
            printWorldMap(Resolver.Resolve<WorldMapManager>().Map, seed, m_worldMapGenerator);
        }

        /// <summary>The generator of the world map the game began with (its type name), or null if none is registered.</summary>
        private string m_worldMapGenerator;

        /// <summary>A new game's world map, from the registered IWorldMapGenerator; the seed, when given, seeds the game's
        /// random sources first.</summary>
        private void beginWorldMap(string seed)
        {
            if (seed != null)
                Resolver.RegisterInstance(new RandomProvider(RandomProvider.StableHash(seed)));
            // A mod's generator (registered after the game's own) replaces the game's.
            object registered = Resolver.AllInstances.LastOrDefault(i => i is IWorldMapGenerator);
            m_worldMapGenerator = registered?.GetType().Name;
            if (registered == null)
                return;
            // A new game gets a generator of its own, built after its seed is known.
            var generator = (IWorldMapGenerator)Resolver.Instantiate(registered.GetType());
            Resolver.Resolve<WorldMapManager>().Map = generator.CreateWorldMap();
        }

        /// <summary>As the player does: opens the new game window and types the seed in its seed field, if it has one.</summary>
        private bool enterSeedInNewGameWindow(string seed)
        {
            capture(() => open(new[] { "NewGameWindow" }, "NewGameWindow"));
            UiComponent field = OpenUi == null ? null : walk(OpenUi, onlyShown: false)
                .FirstOrDefault(c => c.IsSettable && (c.LabelText ?? "").IndexOf("seed", StringComparison.OrdinalIgnoreCase) >= 0);
            field?.SetFromText(seed);
            OpenUi = null;
            return field != null;
        }

        private static void printWorldMap(WorldMap map, string seed, string generatorName)
        {
            Console.WriteLine($"New game (seed {seed}), world map by {generatorName}: size {map.Size.X}x{map.Size.Y}, "
                              + $"{map.Locations.Count} locations, {map.Connections.Count()} connections, home #{map.HomeLocation?.Id} {map.HomeLocation}.");
            Console.WriteLine("Entities:");
            foreach (WorldMapLocation location in map.Locations.Where(l => l.EntityProto.HasValue || l.Graphics.HasValue))
            {
                string entity = location.EntityProto.ValueOrNull is WorldMapMineProto mine ? $"{mine.Id} (mine of {mine.Product.Product.Id})"
                    : location.EntityProto.ValueOrNull?.Id.Value ?? "no entity";
                string graphics = location.Graphics.HasValue ? $", picture {location.Graphics.Value.Id}" : "";
                Console.WriteLine($"  #{location.Id} {location}: {entity}{graphics}");
            }
            Console.WriteLine("Loot and enemies:");
            foreach (WorldMapLocation location in map.Locations.Where(l => l.Loot.HasValue || l.Enemy.HasValue))
            {
                string loot = location.Loot.HasValue ? $" loot {location.Loot.Value}" : "";
                string enemy = location.Enemy.HasValue ? $" enemy {location.Enemy.Value}" : "";
                Console.WriteLine($"  #{location.Id} {location}:{loot}{enemy}");
            }
        }
    }
}
