/*
 * Checks the repairs Core runs when it loads a save, and three of its console commands. Each test
 * drives a GameHost Game with text commands through Run, then checks the returned log text and the
 * services fetched through Resolver. Saves are written to temp files by a game started without
 * Core. A separate game started with Core then loads them, so the repairs meet state that Core did
 * not create. Other tests check that a save needing nothing, and a new game, pass through without
 * changes.
 */
using System.IO;
using System.Linq;
using COIExtended.Core.Space;
using GameHost;
using Mafi.Core.Terrain;
using Mafi.Core.World;
using Xunit;
using Assert = Xunit.Assert;

namespace COIExtended.Tests
{
    public class CoreRepairsTests
    {
        /// <summary>A game played before Core was installed: a base node researched, whose Core version unlocks more.</summary>
        private static string saveMadeBeforeCore()
        {
            // GetTempFileName creates an empty file and returns its path, and the save command
            // then writes over that file.
            string file = Path.GetTempFileName();
            // Only ItemSink is loaded here, so researching the node unlocks just what the base
            // game gives it.
            Game old = Game.Start("ItemSink");
            old.Run("research PipeTransportsT2");
            old.Run("save " + file);
            return file;
        }

        [Fact]
        public void LoadingASaveMadeBeforeCoreUnlocksWhatItsResearchedNodesNowUnlock()
        {
            string file = saveMadeBeforeCore();
            // This game loads Core, and the query before the load shows that SmokeStackLarge
            // starts locked. An unlock seen afterwards can only come from the load.
            Game game = Game.Start("Core", "ItemSink");
            Assert.Contains("SmokeStackLarge (MachineProto) \"SmokeStackLarge\" locked", game.Run("protos SmokeStackLarge"));

            string load = game.Run("load " + file);

            Assert.Contains("Unlocked proto 'PipeT2' from researched node 'PipeTransportsT2'", load);
            Assert.Contains("Unlocked proto 'SmokeStackLarge' from researched node 'PipeTransportsT2'", load);
            // The two items are PipeT2 and SmokeStackLarge, the two unlock lines checked above.
            Assert.Contains("Successfully unlocked 2 new items", load);
            Assert.Contains("SmokeStackLarge (MachineProto) \"SmokeStackLarge\" unlocked", game.Run("protos SmokeStackLarge"));
        }

        [Fact]
        public void LoadingAGameBegunWithoutCoreFeedsItsSettlementCoresFoodPlacesTheCustomMinesInTheirTiersAndAddsFuelGasWhereTheOilIs()
        {
            string file = Path.GetTempFileName();
            Game old = Game.Start("ItemSink");
            old.Run("newgame");
            // A settlement food module puts a settlement into the old save, so the loader has a
            // settlement whose foods need a category.
            old.Run("build SettlementFoodModule 0 0 0");
            // An island that no route reaches leaves the tiers as they were.
            old.Resolver.Resolve<WorldMapManager>().Map.AddLocation(new WorldMapLocation("Island", new Mafi.Vector2i(900, 900)), false);
            // The saved map holds the game's own locations plus the unreachable island added
            // above.
            old.Run("save " + file);
            Game game = Game.Start("Core");

            string load = game.Run("load " + file);

            // The loader makes a Protein category for the one food it finds, and the entities
            // listing shows CannedFish filed under it.
            Assert.Contains("Creating new category 'Protein' with 1 foods", load);
            Assert.Contains("Settlement: 1 foods: Protein: CannedFish", game.Run("entities"));
            // The game's map: home and five locations 100 apart in a row; 90% of 500 gives tiers from 90, 180, 270 and 360.
            WorldMap map = game.Resolver.Resolve<WorldMapManager>().Map;
            // Finds the one location whose entity proto id equals the mine's name. It requires
            // exactly one neighbour and a rounded distance from 99 to 300, then returns the
            // neighbour's name. Single throws if a mine is missing, added twice or linked twice,
            // which fails the test.
            string linkedTo(string mine)
            {
                WorldMapLocation added = map.Locations.Single(l => l.EntityProto.ValueOrNull?.Id.Value == mine);
                WorldMapLocation anchor = map.NeighborsOf(added).Single();
                Assert.InRange((added.Position - anchor.Position).Length.ToIntRounded(), 99, 300);
                return anchor.Name;
            }
            // Copper and iron hang off the first tier, gold the second and titanium the third,
            // following the distances in the map comment above.
            Assert.Equal("Location 1", linkedTo("CopperMine"));
            Assert.Equal("Location 1", linkedTo("IronMine"));
            Assert.Equal("Location 2", linkedTo("GoldMine"));
            Assert.Equal("Location 3", linkedTo("TitaniumMine"));
            // Six locations come from the game's map, one is the island, and four are the mines
            // checked above, which makes 11.
            Assert.Equal(11, map.Locations.Count);
            Assert.Contains("Created fuel gas resource at position (100, 100)", load);
            // The fuel gas logged above is one of the two virtual resources counted here.
            Assert.Equal(2, game.Resolver.Resolve<VirtualResourceManager>().AllResources.Length);
        }

        [Fact]
        public void ASaveThatNeedsNoRepairIsLeftAsItWas()
        {
            string file = Path.GetTempFileName();
            // The start's game, which begins with its world map as a new game does.
            Game game = Game.Start();
            game.Run("build StorageLoose 5 5 0");
            game.Run("research PipeTransportsT2");
            // The count is taken before saving so the load can be shown to add no mine locations.
            int locations = game.Resolver.Resolve<Mafi.Core.World.WorldMapManager>().Map.Locations.Count;
            game.Run("save " + file);

            // The game reloads the save it just wrote, so every repair should find its work
            // already done.
            string load = game.Run("load " + file);

            Assert.Contains("No new items needed unlocking from researched nodes.", load);
            Assert.Contains("Custom mines already exist on map, skipping addition.", load);
            Assert.Contains("No orphaned mine protos found. All clean.", load);
            // Matches "Error" anywhere in the load log, so a failing repair is caught even if its
            // message differs from the expected ones.
            Assert.DoesNotContain("Error", load);
            Assert.Contains("#1 Storage of StorageLoose", game.Run("entities"));
            Assert.Equal(locations, game.Resolver.Resolve<Mafi.Core.World.WorldMapManager>().Map.Locations.Count);
            Assert.Contains("\"PipeT2\" unlocked", game.Run("protos PipeT2"));
        }

        [Fact]
        public void ANewGameRunsNoRepair()
        {
            Game game = Game.Start("Core");

            // The startup output and the new-game output are joined, so a repair log line in
            // either one fails the test.
            Assert.DoesNotContain("[LoadedSaveManager]", game.StartOutput + game.Run("newgame"));
        }

        [Fact]
        public void FixBrokenVillagesLowersTheTradesAnExploredVillageCannotReachToItsMaximum()
        {
            Game game = Game.Start("Core");
            // A fixed seed makes the generated map the same on every run, so the regex below
            // always finds Settlement1.
            string map = game.Run("newgame abc123");
            // The regex takes the number after '#' on the map line that names Settlement1, and
            // explore uses it as that location's id.
            game.Run("explore " + System.Text.RegularExpressions.Regex.Match(map, @"#(\d+) [^\n]*: Settlement1,").Groups[1].Value);

            Assert.Contains("Fixed 1 serialized quick trade(s) across 1 village(s).", game.Run("FixBrokenVillages"));
            var trades = game.EntitiesManager.Entities.OfType<Mafi.Core.World.Entities.WorldMapVillage>().Single().QuickTrades;
            // After the fix, the village's two quick trades need reputations 2 and 3.
            Assert.Equal(new[] { 2, 3 }, trades.Select(t => t.Prototype.MinReputationRequired).ToArray());
            // A second run finds nothing to change, so the fix leaves an already repaired village
            // alone.
            Assert.Contains("No broken villages found.", game.Run("FixBrokenVillages"));
        }

        [Fact]
        public void AddNewDiscoveryAddsOnePendingDiscoveryThatASaveKeeps()
        {
            string file = Path.GetTempFileName();
            Game game = Game.Start("Core");

            Assert.Contains("DEBUG_AddNewDiscovery: Added new discovery!", game.Run("DEBUG_AddNewDiscovery"));
            // The discovery is counted on SatellitesManager, and the load output reports the same
            // count back from the save.
            Assert.Equal(1, game.Resolver.Resolve<SatellitesManager>().PendingDiscoveries);
            game.Run("save " + file);
            Assert.Contains("Pending discoveries: 1", game.Run("load " + file));
        }

        [Fact]
        public void PrintCategoryOfLabsPrintsEachLabsUnityCategory()
        {
            Game game = Game.Start("Core");

            string printed = game.Run("PrintCategoryOfLabs");

            Assert.Contains("Lab protos category UpointsCategory_ResearchLab6", printed);
            Assert.Contains("PrintCategoryOfLabs: Printed all research lab categories to log.", printed);
        }
    }
}
