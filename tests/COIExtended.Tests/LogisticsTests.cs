/*
 * Tests for the Logistics mod, started with ItemSink in every test but the last. They cover the
 * patch that silences logged errors, the new transport tiers and their research node, larger
 * wagons and stations, roadways kept through save and load, the counter entity and the unlock
 * commands. Counter tests share startWithCounterChain. Entities take ids in build order, so the
 * counter is #2. Counter state is read back from "entities" and "ui" text.
 */
using System;
using System.IO;
using System.Linq;
using COIExtended.Logistics.HarmonyPatches;
using GameHost;
using HarmonyLib;
using Mafi;
using Xunit;
using Assert = Xunit.Assert;

namespace COIExtended.Tests
{
    public class LogisticsTests
    {
        /// <summary>The products source, a flat counter turned to face it, and a sink turned to face the counter.</summary>
        private static Game startWithCounterChain()
        {
            Game game = Game.Start("Logistics", "ItemSink");
            // Built first, so this is entity #1; the counter is #2 and the sink is #3.
            game.Run("build UniversalProductsSource 0 0 0");
            game.Run("build Counter_IoPortShape_FlatConveyor 1 0 0 3");
            game.Run("build UniversalProductsSink 2 -2 0 2");
            return game;
        }

        [Fact]
        public void EntrySilencesLoggedErrorsAndTheInspectorsManagerIsHandedTheModsWithoutLogistics()
        {
            Game game = Game.Start("Logistics", "ItemSink");

            // "tick x" is not a valid count. With logging off the error is swallowed and the
            // output is empty.
            Assert.Equal("", game.Run("tick x"));
            // The start log shows which mods the InspectorsManager receives; Logistics is not
            // among them.
            Assert.Contains("InspectorsManager: inspectors taken from Core, Base, Unity, COIExtended-ItemSink.", game.StartOutput);
        }

        [Fact]
        public void LoggedErrorsShowAgainWhenErrorLoggingIsEnabledAndThePatchDoesNotStack()
        {
            Game game = Game.Start("Logistics", "ItemSink");
            // Applies the patch a second time on purpose. Assert.Single on the prefixes of
            // Log.Error(string) then shows that it did not stack.
            LogErrorSuppressor.ApplyPatch(new Harmony("COIExtended.Logistics"));
            LogErrorSuppressor.EnableErrorLogging = true;
            // The static flag is reset in finally so that later tests see errors silenced again.
            try
            {
                Assert.StartsWith("Error: FormatException", game.Run("tick x"));
                Assert.Single(Harmony.GetPatchInfo(typeof(Log).GetMethod("Error", new[] { typeof(string) })).Prefixes);
            }
            finally
            {
                LogErrorSuppressor.EnableErrorLogging = false;
            }
        }

        [Fact]
        public void TransportsDataRegistersTheNewTiersWithTheirCostsAndACounterPerPortShape()
        {
            Game game = Game.Start("Logistics", "ItemSink");

            string conveyors = game.Run("protos ConveyorT4");
            string channel = game.Run("protos MoltenMetalChannelT2");

            Assert.Contains("FlatConveyorT4 (TransportProto) \"Flat conveyor IV\"", conveyors);
            Assert.Contains("LooseMaterialConveyorT4 (TransportProto) \"Loose conveyor IV\"", conveyors);
            // The cost line appears twice, so both the flat and the loose T4 conveyors carry the
            // same costs.
            Assert.Equal(2, conveyors.Split("Costs: 56 Product_ConstructionParts4, 84 Product_Rubber; 0 workers, maintenance 2 Product_Maintenance1").Length - 1);
            Assert.Contains("ElectricityPer100Tiles: 50 kW", conveyors);
            Assert.Equal(2, conveyors.Split("ThroughputPerTick: 1.5").Length - 1);
            Assert.Contains("Costs: 28 Product_ConstructionParts2;", channel);
            // The trailing newline pins the value to exactly 1, so "1.5" would not match.
            Assert.Contains("ThroughputPerTick: 1\n", channel.Replace("\r", ""));
            // The "Counter_IoPortShape_" prefix matches one counter per port shape, four in all.
            Assert.Contains("4 protos.", game.Run("protos Counter_IoPortShape_"));
        }

        [Fact]
        public void WagonsAndStationModulesHoldTwoAndAHalfTimesTheirBaseCapacity()
        {
            Game game = Game.Start("Logistics", "ItemSink");

            string wagons = game.Run("protos Wagon");
            string stations = game.Run("protos TrainStation");

            Assert.Contains("WagonT1Unit (CargoWagonProto) \"Unit wagon\" locked\n    Capacity: 100\n", wagons.Replace("\r", ""));
            Assert.Contains("WagonT1Loose (CargoWagonProto) \"Loose wagon\" locked\n    Capacity: 150\n", wagons.Replace("\r", ""));
            // Station modules are checked by capacity together with transfer quantity.
            Assert.Contains("Capacity: 300\n    TransferQuantity: 10\n", stations.Replace("\r", ""));
        }

        [Fact]
        public void ConveyorBeltsIvFollowsResearchLabVAndUnlocksTheNewTransports()
        {
            Game game = Game.Start("Logistics", "ItemSink");

            string node = game.Run("protos ConveyorBeltsT4");

            Assert.Contains("ConveyorBeltsT4 (ResearchNodeProto) \"Conveyor Belts IV\"", node);
            Assert.Contains("GridPosition: (148, 14)", node);
            Assert.Contains("Parents: [ResearchLab5]", node);
            Assert.Contains("ProtosToUnlock: [LooseMaterialConveyorT4, FlatConveyorT4, MoltenMetalChannelT2]", node);
        }

        [Fact]
        public void RoadwayAndRampAreBuiltAndKeptBySaveAndLoad()
        {
            Game game = Game.Start("Logistics", "ItemSink");
            // GetTempFileName gives a real file path, used for the save and load round trip.
            string file = Path.GetTempFileName();

            Assert.Contains("Built RoadSegmentTest #1", game.Run("build RoadSegmentTest 5 5 0 1"));
            Assert.Contains("Built RoadRampTest #2", game.Run("build RoadRampTest 20 5 0"));
            game.Run("save " + file);
            game.Run("load " + file);
            string entities = game.Run("entities");

            // After loading, each entity keeps its id, its type and its lane count.
            Assert.Contains("#1 ElevatedRoadway of RoadSegmentTest", entities);
            Assert.Contains("RoadLanesCount: 2", entities);
            Assert.Contains("#2 RoadwayEntrance of RoadRampTest", entities);
        }

        [Fact]
        public void CounterInspectorShowsTheProductsPassedAndTheThroughputCounted()
        {
            Game game = startWithCounterChain();

            game.Run("tick 100");
            // Opens the inspector for entity #2, the counter.
            game.Run("inspect 2");
            string ui = game.Run("ui");

            Assert.Contains("ThroughputDisplayInspector \"Counter_IoPortShape_FlatConveyor #2\"", ui);
            Assert.Contains("BufferWithMultipleProductsUi \"10 Product_", ui);
            // After 100 ticks the counter reports 540 items per minute.
            Assert.Contains("Label \"540 items/min\"", ui);
        }

        [Fact]
        public void CounterHoldsProductsForItsDelayAndKeepsCountingAfterLoad()
        {
            Game game = startWithCounterChain();
            string file = Path.GetTempFileName();

            game.Run("tick 10");
            // After 10 ticks nothing has reached the sink yet. One tick later the first product is
            // destroyed, which shows the delay the counter holds items for.
            Assert.Contains("ProductsDestroyed: 0", game.Run("entities"));
            game.Run("tick 1");
            Assert.Contains("ProductsDestroyed: 1", game.Run("entities"));
            game.Run("tick 89");
            // The counter is saved and loaded mid-run, after 100 ticks.
            game.Run("save " + file);
            game.Run("load " + file);
            game.Run("tick 50");

            // The monthly count after 50 more ticks shows counting carried on through the reload.
            Assert.Contains("ItemsTransferredLastMonth: 560", game.Run("entities"));
        }

        [Fact]
        public void CounterWithNoOutputPassesNothing()
        {
            Game game = Game.Start("Logistics", "ItemSink");
            // No sink is built, so the counter has no output.
            game.Run("build UniversalProductsSource 0 0 0");
            game.Run("build Counter_IoPortShape_FlatConveyor 1 0 0 3");

            game.Run("tick 50");
            string entities = game.Run("entities");

            // The trailing newline keeps values such as 10 from matching. The source made a single
            // product and nothing passed.
            Assert.Contains("ProductsCreated: 1\n", entities.Replace("\r", ""));
            Assert.Contains("ItemsTransferredLastMonth: 0", entities);
        }

        [Fact]
        public void ConsoleCommandsUnlockTheCountersAndTheSourceAndSink()
        {
            Game game = Game.Start("Logistics", "ItemSink");

            // The Pipe counter starts out locked.
            Assert.Contains("\" locked", game.Run("protos Counter_IoPortShape_Pipe"));
            Assert.Equal("UnlockDisplayCounters: done.\n", game.Run("UnlockDisplayCounters").Replace("\r", ""));
            // After the command, all four counters are unlocked.
            Assert.Equal(4, game.Run("protos Counter_IoPortShape_").Split("\" unlocked").Length - 1);
            Assert.Equal("UnlockLogistics: done.\n", game.Run("unlocklogistics").Replace("\r", ""));
        }

        [Fact]
        public void WithoutItemSinkTheGameStartsAndUnlockLogisticsFailsWithItsErrorSilenced()
        {
            Game game = Game.Start("Logistics");

            Assert.Contains("Loaded COIExtended-Logistics v107: 10 protos added.", game.StartOutput);
            // Without ItemSink there is no source or sink to unlock. The command's failure is
            // logged as an error, and the suppression patch swallows it, leaving empty output.
            Assert.Equal("", game.Run("UnlockLogistics"));
        }
    }
}
