/*
 * Tests for the Core mod, run through the GameHost harness, which starts a game with chosen mods
 * and returns text from console commands. Most tests start with only "Core" and look for
 * substrings in "protos" dumps; the first starts the default set and checks which mod loads first.
 * One test queries the proto database directly to check that research references resolve. The last
 * two call helpers directly: MapWithMultipliers on an entity cost template, and TakeRandom on a
 * Lyst.
 */
using System.Linq;
using COIExtended.Core;
using GameHost;
using Mafi;
using Mafi.Base;
using Mafi.Collections;
using Mafi.Core;
using Mafi.Core.Mods;
using Mafi.Core.Prototypes;
using Mafi.Core.Research;
using Xunit;
using Assert = Xunit.Assert;
using Ids = COIExtended.Core.Ids;

namespace COIExtended.Tests
{
    public class CoreTests
    {
        [Fact]
        public void CoreStartsFirstInTheDefaultSetAndRegistersItsContent()
        {
            Game game = Game.Start();

            // Keeps only the "Loaded " lines in start order, so loaded[0] is the first mod loaded;
            // TrimEnd drops a trailing carriage return.
            string[] loaded = game.StartOutput.Split('\n').Where(l => l.StartsWith("Loaded ")).ToArray();
            Assert.Equal("Loaded COIExtended-Core v117: 355 protos added.", loaded[0].TrimEnd());
            // Checks the Harmony category by name rather than through any game behaviour.
            Assert.True(CoreModExtended.HarmonyManager.IsCategoryPatched("LiftThroughputPatch"));
            // Matches the recipe text without its closing part, so only its inputs and outputs are
            // pinned.
            Assert.Contains("Recipes: [SynfuelLiquidRefining: 12 Product_Oil (A) + 4 Product_Hydrogen (B) + 4 Product_SteamHi (C) -> 12 Product_SynfuelLiquid (X)",
                game.Run("protos SynfuelRefinery"));
        }

        [Fact]
        public void RecipesAddedToABaseMachineShowOnIt()
        {
            Game game = Game.Start("Core");

            string plant = game.Run("protos ChemicalPlant2");

            // The recipe belongs to the mod, but it must show up in the dump of a base-game
            // machine, together with that machine's extra output port.
            Assert.Contains("ElectrodialysisPurification: 12 Product_LithiumEluate (A) -> 8 Product_LithiumChloride (V) + 4 Product_SaltMixImpure (W) in 30 s", plant);
            Assert.Contains("Output U (IoPortShape_LooseMaterialConveyor)", plant);
        }

        [Fact]
        public void FishingDocksFormATierChainWithTheirBait()
        {
            Game game = Game.Start("Core");

            string dock = game.Run("protos FishingDockT2");

            // Each tier names its successor, so T2 points to T3.
            Assert.Contains("TierData: tier 2, next FishingDockT3", dock);
            Assert.Contains("BaitOptions: [Product_Anchovies +30%, Product_Sardines +60%, Product_MeatTrimmings +15%]", dock);
            Assert.Contains("BaitInputPortLoose: D", dock);
        }

        [Fact]
        public void DefaultSettingsRescaleWagonsAndSynfuelTrucksBurnSynfuel()
        {
            Game game = Game.Start("Core");

            // These values hold only with default settings, because the test changes none.
            Assert.Contains("Capacity: 150", game.Run("protos WagonT1Loose"));
            Assert.Contains("FuelTankProto: 8 Product_SynfuelLiquid", game.Run("protos LargeTruckS"));
        }

        [Fact]
        public void EveryResearchUnlockAndParentIsRegistered()
        {
            Game game = Game.Start("Core");

            ResearchNodeProto[] nodes = game.ProtosDb.All<ResearchNodeProto>().ToArray();
            Assert.Contains(nodes, n => n.Id == Ids.Research.SatelliteNetwork);
            // Collects every unlock and parent of every research node and checks each one resolves
            // in ProtosDb; the id text is the failure message, so a failure names the missing
            // proto.
            Assert.All(nodes.SelectMany(n => n.ProtosToUnlock.Concat(n.Parents)), p => Assert.True(game.ProtosDb.Get(p.Id).HasValue, p.Id.Value));
            // A base-game node is checked too, at the grid position the mod expects.
            Assert.Contains("GridPosition: (148, 22)", game.Run("protos " + Mafi.Base.Ids.Research.MicrochipProduction2.Value));
        }

        [Fact]
        public void VariableMineOffersEighteenRawMaterials()
        {
            Game game = Game.Start("Core");

            string mine = game.Run("protos VariableMine");

            Assert.Contains("EntityType: COIExtended.Core.World.VariableMineEntity.VariableMineEntity", mine);
            // Takes the text after "AvailableProducts: " up to the end of that line and splits it
            // on ", "; there must be 18 entries.
            Assert.Equal(18, mine.Split("AvailableProducts: ")[1].Split('\n')[0].Split(", ").Length);
            Assert.Contains("8 protos.", game.Run("protos SettlementGraphics"));
        }

        [Fact]
        public void MapWithMultipliersScalesEachPartAndKeepsOnesExact()
        {
            Game game = Game.Start();
            var registrator = new ProtoRegistrator(game.ProtosDb);
            // Template: 100 construction parts, 3 workers and a maintenance of 2.
            EntityCostsTpl costs = new EntityCostsTpl.Builder().CP(100).Workers(3).MaintenanceT1(Fix32.FromInt(2));

            // From the asserts: 2.4 scales construction, 100 to 240; 2 scales workers, 3 to 6; 3
            // scales maintenance, 2 to 6.
            EntityCosts scaled = costs.MapWithMultipliers(registrator, 2.4f, 2f, 3f);
            // A single factor scales construction by 0.4, so 100 becomes 40.
            EntityCosts small = costs.MapWithMultipliers(registrator, 0.4f);
            // With no factors, the construction cost and workers come out unchanged (100 and 3).
            EntityCosts same = costs.MapWithMultipliers(registrator);

            Assert.Equal(240, scaled.BaseConstructionCost.Products.First.Quantity.Value);
            Assert.Equal(6, scaled.Workers);
            Assert.Equal(6, scaled.Maintenance.MaintenancePerMonth.Value.ToIntRounded());
            Assert.Equal(40, small.BaseConstructionCost.Products.First.Quantity.Value);
            Assert.Equal(100, same.BaseConstructionCost.Products.First.Quantity.Value);
            Assert.Equal(3, same.Workers);
        }

        [Fact]
        public void TakeRandomKeepsSmallSourcesWholeAndPicksDistinctItemsElse()
        {
            // Fixed seed 7, so the picks are the same on every run.
            IRandom random = new RandomProvider(7).GetNonSimRandomFor(this, "test");
            var source = new Lyst<int> { 1, 2, 3, 4, 5, 6, 7, 8 };

            // Asking for 10 from 8 items returns the whole source in its original order.
            Lyst<int> all = source.TakeRandom(random, 10);
            Lyst<int> three = source.TakeRandom(random, 3);
            Lyst<int> ranged = source.TakeRandom(random, 2, 4);

            Assert.Equal(source, all);
            Assert.Equal(3, three.Distinct().Count());
            Assert.Subset(source.ToHashSet(), three.ToHashSet());
            // The source list must be left unchanged after all three calls.
            Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7, 8 }, source);
            // The two-number form returns a count within the 2 to 4 range.
            Assert.InRange(ranged.Count, 2, 4);
        }
    }
}
