/*
 * Tests the procedural world generation. "newgame" with a seed prints a map summary, and
 * entitiesOf cuts out its entity section so that runs can be compared. A second test builds a
 * ProceduralPointGenerator directly from an edited default config.
 */
using System.Linq;
using COIExtended.Core.RandomWorldGen;
using GameHost;
using Xunit;
using Assert = Xunit.Assert;

namespace COIExtended.Tests
{
    public class CoreWorldTests
    {
        /// <summary>
        /// Returns the text from "Entities:" up to, but not including, "Loot and enemies:"; the
        /// output must contain both markers in that order.
        /// </summary>
        private static string entitiesOf(string newGameOutput)
            => newGameOutput.Substring(newGameOutput.IndexOf("Entities:"), newGameOutput.IndexOf("Loot and enemies:") - newGameOutput.IndexOf("Entities:"));

        [Fact]
        public void NewGameTwiceWithOneSeedGivesTheSameMap()
        {
            Game game = Game.Start("Core");

            string first = game.Run("newgame abc123");
            string second = game.Run("newgame abc123");

            Assert.Contains("world map by NewMapGenerator: size 4250x4250, 200 locations", first);
            Assert.Contains("IronMine (mine of Product_IronOre)", first);
            Assert.Contains("Settlement8, picture SettlementGraphics8", first);
            // The same seed must give the same entities, and a different seed different ones.
            Assert.Equal(entitiesOf(first), entitiesOf(second));
            Assert.NotEqual(entitiesOf(first), entitiesOf(game.Run("newgame xyz")));
        }

        [Fact]
        public void PointLayoutEndsWhenAnchorsAreFull()
        {
            string layout(string seed, int maxConnections)
            {
                MapGeneratorConfig config = MapGeneratorConfig.CreateDefault();
                config.MapSeed = seed;
                // Setting both limits to 1 means each point takes a single connection, so the
                // anchors fill at once.
                config.MaxPointConnections = maxConnections;
                config.MinPointConnections = 1;
                // Enumerates the whole point sequence as "Id@Location" pairs joined by ';'.
                return string.Join(";", new ProceduralPointGenerator(config).BeginMapGeneration().Select(p => $"{p.Id}@{p.Location}"));
            }

            // A result that is not empty shows that generation ended and produced points.
            Assert.NotEmpty(layout("abc123", 1));
        }
    }
}
