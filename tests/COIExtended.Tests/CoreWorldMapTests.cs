/*
 * Exercises random world generation and the world map features of the Core host, either through
 * its text commands and windows or by calling the generator and config types directly.
 * MapGeneratorConfig.Instance is process-wide state that a new game reads, so the test that
 * changes it puts it back in a finally block, while the layout and estimate tests build their own
 * configs from CreateDefault. Map commands and windows are used only after newgame has made a map,
 * and a static window field of WorldMapViewPatch is cleared around the window test.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using COIExtended.Core.Harmony.UserInterface;
using COIExtended.Core.RandomWorldGen;
using COIExtended.Core.World.VariableMineEntity;
using GameHost;
using Mafi.Core.World;
using Mafi.Core.World.Entities;
using Xunit;
using Assert = Xunit.Assert;

namespace COIExtended.Tests
{
    public class CoreWorldMapTests
    {
        /// <summary>The id of the first location that newgame listed with that text.</summary>
        private static string locationWith(string newGameOutput, string text)
            => Regex.Match(newGameOutput, $@"#(\d+) [^\n]*{Regex.Escape(text)}").Groups[1].Value;

        [Fact]
        public void RwgOptionsTabSetsTheConfigTheNextNewGameUsesAndResetsIt()
        {
            Game game = Game.Start("Core");
            try
            {
                game.Run("open NewGameWindow");
                game.Run("click RWG Options");

                game.Run("set Max Width 6000");
                Assert.Contains("Display \"303\"", game.Run("ui"));
                // The seed field removes '-' and '!' from what is typed, keeps its previous value
                // when nothing is left, and cuts longer input to 12 characters, as the next two
                // lines show.
                Assert.Contains("TextField [Random Seed] = abc", game.Run("set Random Seed ab-c!"));
                Assert.Contains("TextField [Random Seed] = abc", game.Run("set Random Seed !!!"));
                Assert.Contains("TextField [Random Seed] = abcdefghijkl", game.Run("set Random Seed abcdefghijklmnop"));
                // The field writes straight to the shared config, which newgame then reads.
                Assert.Equal("abcdefghijkl", MapGeneratorConfig.Instance.MapSeed);

                // The width set above shows in the generated map's size, and 303 matches the
                // estimate the options tab displayed.
                Assert.Contains("size 6000x4250, 303 locations", game.Run("newgame"));

                game.Run("open NewGameWindow");
                game.Run("click RWG Options");
                game.Run("click Reset to Defaults");
                // Reset to Defaults puts MapGridSizeX back to 4250, and the tab's label follows
                // it.
                Assert.Equal(4250, MapGeneratorConfig.Instance.MapGridSizeX);
                Assert.Contains("Label \"4250\"", game.Run("ui"));
            }
            finally
            {
                MapGeneratorConfig.Instance.Reset();
            }
        }

        [Fact]
        public void WorldMapCommandsListSpawnAtTierOrInRangeAndInvalidateTheCache()
        {
            Game game = Game.Start("Core");
            game.Run("newgame abc123");
            // An island that no route reaches leaves the farthest distance as it was.
            game.Resolver.Resolve<WorldMapManager>().Map.AddLocation(new WorldMapLocation("Island", new Mafi.Vector2i(100, 100)), false);
            Assert.Contains("Max distance: 2921", game.Run("MapCacheInfo"));

            Assert.Contains("MapAddLocationAtTier: SUCCESS: Location spawned at tier 4", game.Run("MapAddLocationAtTier IronMine 4"));
            Assert.Contains("Entity proto 'Nope' not found!", game.Run("MapAddRandomLocation Nope"));
            Assert.Contains("Cached Locations: 202", game.Run("MapCacheInfo"));
            Assert.Contains("  - VariableMine", game.Run("MapListAvailableEntities"));
            Assert.Matches(@"MapAddLocationInRange: SUCCESS: Location spawned at distance (\d+)", game.Run("MapAddLocationInRange CoalMine 100 500"));
            Assert.Contains("Completed: 3 succeeded, 0 failed", game.Run("MapSpawnMultipleLocations RockMine 3 1 4"));
            Assert.Contains("Cache invalidated. Valid: False", game.Run("MapInvalidateCache"));
        }

        [Fact]
        public void WorldMapWindowZoomsByMapSizeListsEntitiesAndGreysDepletedMines()
        {
            Game game = Game.Start("Core");
            string map = game.Run("newgame abc123");
            // Exploring the mine and the settlement gives the two entities counted as '2 / 2' in
            // the list window below.
            string mine = locationWith(map, "IronMine (mine of");
            game.Run("explore " + mine);
            game.Run("explore " + locationWith(map, "Settlement8,"));
            // The player's mine is mined out.
            WorldMapMine ironMine = game.EntitiesManager.Entities.OfType<WorldMapMine>().Single();
            // QuantityAvailable is set through reflection; a zero quantity is what greys the
            // mine's pin to #696969FF and labels it Depleted.
            typeof(WorldMapMine).GetProperty(nameof(WorldMapMine.QuantityAvailable)).SetValue(ironMine, (Mafi.Quantity?)Mafi.Quantity.Zero);

            // The list window is kept in a static of the patch (the process's); one left open by an earlier game would be closed by the click.
            FieldInfo listWindow = typeof(WorldMapViewPatch).GetField("s_entityListWindow", BindingFlags.NonPublic | BindingFlags.Static);
            listWindow.SetValue(null, null);
            game.Run("open WorldMapWindow");
            game.Run("click Manage World Entities");
            string ui = game.Run("ui");
            // 0.05 / sqrt(4250 / 4096).
            Assert.Contains("MapView = zoom 0.0491 to 3", ui);
            Assert.Contains($"LocationPin \"Location {mine}\" = #696969FF", ui);
            Assert.Contains("Label \"2 / 2\"", ui);
            Assert.Contains("Label \"Depleted\"", ui);
            // With the Villages filter and Show Depleted toggled, neither of the two entities is
            // listed.
            game.Run("click Villages");
            game.Run("click Show Depleted");
            Assert.Contains("Label \"0 / 2\"", game.Run("ui"));
            // Clears the static again so a later test's click is not taken as closing this window.
            listWindow.SetValue(null, null);
        }

        [Fact]
        public void VariableMineSwitchesToTheChosenProductAndKeepsItOverSaveAndLoad()
        {
            Game game = Game.Start("Core");
            game.Run("newgame abc123");
            // The spawn command's reply names the new location's id, which explore needs.
            string location = Regex.Match(game.Run("MapAddLocationAtTier VariableMine 4"), @"Location ID: (\d+)").Groups[1].Value;
            game.Run("explore " + location);
            VariableMineEntity mine = game.EntitiesManager.Entities.OfType<VariableMineEntity>().Single();
            Assert.InRange(mine.AvailableMaterialsForInstance.Count(), 1, 3);

            game.Run("inspect " + mine.Id.Value);
            var last = mine.AvailableMaterialsForInstance.Last().Product;
            // The product is chosen by its display name through the inspector that the inspect
            // command opened.
            game.Run("set Mine Product Selection " + last.Strings.Name);
            Assert.Same(last, mine.Product);
            Assert.Contains($"Currently mining: {last.Strings.Name}", game.Run("ui"));

            // A fixed file name in the temp folder, written over by each run.
            string file = Path.Combine(Path.GetTempPath(), "coie-variable-mine.sav");
            game.Run("save " + file);
            game.Run("load " + file);
            // Loading replaces the entities, so the mine is looked up again and compared by
            // product id, not by reference as above.
            Assert.Equal(last.Id, game.EntitiesManager.Entities.OfType<VariableMineEntity>().Single().Product.Id);
        }

        [Fact]
        public void MinesAndSettlementsLieInTheirHomeDistanceTiers()
        {
            Game game = Game.Start("Core");
            game.Run("newgame abc123");
            // Built through the resolver so its dependencies come from the running game.
            var generator = (NewMapGenerator)game.Resolver.Instantiate(typeof(NewMapGenerator));
            WorldMap map = generator.CreateWorldMap();
            // Tiers are fifths of 0.9 times the farthest home distance.
            double band = generator.FindFarthestConnection() * 0.9 * 0.2;
            int tierOf(string entity)
            {
                WorldMapLocation location = map.Locations.First(l => l.EntityProto.ValueOrNull?.Id.Value == entity);
                // A distance is in tier n when it lies above n-1 bands and up to n bands: 1.4
                // bands rounds up to 2, so tier 2.
                return (int)System.Math.Ceiling(generator.CalculateDistanceToHome(location.Id) / band);
            }

            Assert.Equal(2, tierOf("IronMine"));
            Assert.Equal(2, tierOf("CopperMine"));
            Assert.Equal(4, tierOf("TitaniumMine"));
            Assert.Equal(5, tierOf("Settlement8"));
        }

        [Fact]
        public void DefaultLayoutGrowsBackbonesAndLinksSectorsOnlyWhenAllowed()
        {
            PointNode[] layout(bool canConnect, int sectors = 4)
            {
                // Each layout starts from CreateDefault, so these runs leave the shared Instance
                // untouched.
                MapGeneratorConfig config = MapGeneratorConfig.CreateDefault();
                config.MapSeed = "abc123";
                config.CanSectorsConnect = canConnect;
                config.NumOfSectors = sectors;
                return new ProceduralPointGenerator(config).BeginMapGeneration().ToArray();
            }
            int crossSectorLinks(PointNode[] nodes)
            {
                var byId = nodes.ToDictionary(n => n.Id);
                // Home (id 0) and links to it are left out; each remaining cross-sector link is
                // seen from both of its ends, hence the halving.
                return nodes.Where(n => n.Id != 0).Sum(n => n.Connections.Count(c => c != 0 && byId[c].SectorId != n.SectorId)) / 2;
            }

            PointNode[] linked = layout(true);
            // The backbone stage runs with the default settings: paths several steps deep.
            Assert.Contains(linked, n => n.DepthLevel > 2);
            // Each sector's backbone takes a step from its seed: the last one, whose slice crosses 0°, too,
            // and a single sector, whose slice is the whole circle.
            Assert.Equal(4, linked.Count(n => n.DepthLevel == 2));
            Assert.Equal(1, layout(true, 1).Count(n => n.DepthLevel == 2));
            // Every node but Home belongs to one of the 4 sectors grown from Home's links.
            Assert.All(linked.Where(n => n.Id != 0), n => Assert.InRange(n.SectorId, 1, 4));
            Assert.InRange(crossSectorLinks(linked), 1, 4);
            // Turning CanSectorsConnect off leaves no link between sectors.
            Assert.Equal(0, crossSectorLinks(layout(false)));
        }

        [Fact]
        public void LocationEstimateFillsTheUsableAreaUpToTwiceTheCount()
        {
            MapGeneratorConfig config = MapGeneratorConfig.CreateDefault();
            // (4250 - 2 * 750)^2 / (212^2 * 0.9069).
            Assert.Equal(185, MapGeneratorConfig.EstimateLocationCount(config));

            config.MapGridSizeX = 6000;
            // With X at 6000: (6000 - 1500) * (4250 - 1500) / 40759.7 is about 303.6, truncated to
            // 303.
            Assert.Equal(303, MapGeneratorConfig.EstimateLocationCount(config));
            config.MapGridSizeX = config.MapGridSizeY = 12500;
            // At 12500 on both sides the area would hold far more, so the result stops at twice
            // MapPointCount.
            Assert.Equal(2 * config.MapPointCount, MapGeneratorConfig.EstimateLocationCount(config));
        }
    }
}
