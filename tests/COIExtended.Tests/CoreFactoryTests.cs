/*
 * Drives a game through the host's text commands and checks the text it prints back. The tests
 * cover the fishing dock's panel and daily catch, the cargo ship drydock's report, the throughput
 * counter's periods, copy and save, and the flow overview's drawing and selection. Each test
 * starts its own game with Game.Start and builds entities whose ids count up from 1 in build
 * order. Later commands refer to those ids, as with inspect 2 for the second thing built or #4 for
 * the fourth. Assertions match substrings of the printed state, so a change in the host's wording
 * breaks them as surely as a change in behaviour.
 */
using System.IO;
using GameHost;
using Xunit;
using Assert = Xunit.Assert;

namespace COIExtended.Tests
{
    public class CoreFactoryTests
    {
        [Fact]
        public void FishingDockPanelSetsBaitAndFishAndTheDockCatchesDaily()
        {
            Game game = Game.Start();
            game.Run("build FishingDockT2");
            game.Run("inspect 1");
            game.Run("set Bait Usage on");
            game.Run("set Select Bait Sardines");
            game.Run("set Fish Type A Tuna");
            // After Tuna is asked for, the dropdown is expected to read Mackerel, and the A buffer
            // later fills with Mackerel, so the checks follow what the dock settles on rather than
            // the request.
            Assert.Contains("Dropdown = Mackerel", game.Run("ui"));
            game.Run("set Fish Type B Anchovies");
            game.Run("fill 1 100");
            game.Run("tick 600");

            string dock = game.Run("entities");
            Assert.Contains("CurrentState: Working", dock);
            Assert.Contains("BaitInputBuffer: 90/200 Product_Sardines", dock);
            Assert.Contains("FishTypeABuffer: 12/200 Product_Mackerel", dock);
            Assert.Contains("FishTypeBBuffer: 11/150 Product_Anchovies", dock);
        }

        [Fact]
        public void FishingDockDailyCatchRefillsSameFishBaitFirstAndUsesBaitOnlyWhileOn()
        {
            Game game = Game.Start();
            game.Run("build FishingDockT2");
            game.Run("inspect 1");
            game.Run("set Bait Usage on");
            game.Run("set Select Bait Sardines");
            // Fish A is set to the bait product itself, so the expected counts show the catch
            // going back into the bait buffer first: 11 sardines in bait and none in A.
            game.Run("set Fish Type A Sardines");
            game.Run("fill 1 10");
            game.Run("tick 600");
            string baited = game.Run("entities");
            Assert.Contains("BaitInputBuffer: 11/200 Product_Sardines", baited);
            Assert.Contains("FishTypeABuffer: 0/150 Product_Sardines", baited);
            Assert.Contains("FishTypeAActualCatchPerMonth: 11.6", baited);

            // With bait off, the bait buffer must stay at 11 through the next 600 ticks, while A
            // gains 7 and the state reads LowCatchRate.
            game.Run("set Bait Usage off");
            game.Run("tick 600");
            string unbaited = game.Run("entities");
            Assert.Contains("CurrentState: LowCatchRate", unbaited);
            Assert.Contains("BaitInputBuffer: 11/200 Product_Sardines", unbaited);
            Assert.Contains("FishTypeABuffer: 7/150 Product_Sardines", unbaited);
        }

        [Fact]
        public void CargoShipDrydockReportsItsShipsToTheCargoDepots()
        {
            Game game = Game.Start();
            game.Run("build CargoShipDrydock");
            game.Run("fill 1 400");
            // The report must be absent for the first 5999 ticks and present on the next one,
            // which pins the exact step, tick 6000, at which the ship is found and repaired.
            Assert.DoesNotContain("Cargo ships", game.Run("tick 5999"));
            string done = game.Run("tick 1");
            Assert.Contains("Cargo ships found: 1.", done);
            Assert.Contains("Cargo ships repaired: 1.", done);
        }

        [Fact]
        public void ThroughputCounterCountsShowsPeriodsAndKeepsItsAngleThroughCopyAndSave()
        {
            // A fixed name in the temp folder; the test writes this file and reads it back.
            string file = Path.Combine(Path.GetTempPath(), "coreCounter.sav");
            Game game = Game.Start();
            // Ids run source 1, counter 2 and sink 3, then a second counter 4 placed apart, which
            // only gets settings by copy.
            game.Run("build UniversalProductsSource 0 0 0");
            game.Run("build Counter_IoPortShape_FlatConveyor 1 0 0 3");
            game.Run("build UniversalProductsSink 2 -2 0 2");
            game.Run("build Counter_IoPortShape_FlatConveyor 10 10 0");
            game.Run("tick 100");
            game.Run("inspect 2");
            // The same month's count is read in three units: 540 a month, 0.9 a tick and 6480 a
            // year. So a month is taken as 540 / 0.9 = 600 ticks and a year as 12 months (540 × 12
            // = 6480).
            Assert.Contains("Display \"540\"", game.Run("ui"));
            game.Run("click Per Tick");
            Assert.Contains("Display \"0.9\"", game.Run("ui"));
            game.Run("click Per Year");
            Assert.Contains("Display \"6480\"", game.Run("ui"));
            game.Run("click Rotate Display");
            // copy 2 4 carries counter 2's settings, the rotated display among them, to counter 4,
            // and both must still read 90° after the save and load.
            game.Run("copy 2 4");
            game.Run("save " + file);
            game.Run("load " + file);

            string entities = game.Run("entities");
            Assert.Contains("ItemsTransferredLastMonth: 540", entities);
            // Split gives one more piece than there are matches, hence the minus one when counting
            // the two 90° displays.
            Assert.Equal(2, entities.Split("DisplayAngle: 90°").Length - 1);
        }

        [Fact]
        public void ThroughputCounterHoldsEachProductForItsDelayAndAveragesOverOneMonth()
        {
            Game game = Game.Start();
            game.Run("build UniversalProductsSource 0 0 0");
            game.Run("build Counter_IoPortShape_FlatConveyor 1 0 0 3");
            game.Run("build UniversalProductsSink 2 -2 0 2");
            // After 10 ticks nothing has reached the sink, and on tick 11 the first product has;
            // this is the hold time the test name refers to.
            game.Run("tick 10");
            Assert.Contains("ProductsDestroyed: 0", game.Run("entities"));
            game.Run("tick 1");
            string first = game.Run("entities");
            Assert.Contains("ProductsDestroyed: 1", first);
            Assert.Contains("ItemsTransferredLastMonth: 54", first);
            // 11 + 1189 = 1200 ticks, two 600-tick months. 1190 destroyed plus 10 still in buffers
            // makes 1200, one product a tick, and the last full month counts 600.
            game.Run("tick 1189");
            string twoMonths = game.Run("entities");
            Assert.Contains("ProductsDestroyed: 1190", twoMonths);
            Assert.Contains("ItemsTransferredLastMonth: 600", twoMonths);
            Assert.Contains("TotalQuantityInBuffers: 10", twoMonths);
        }

        [Fact]
        public void FlowOverviewDrawsArrowsAndHighlightsTheClickedNetwork()
        {
            Game game = Game.Start();
            // Conveyors 1 and 2 run end to end along y 0 (x 20 then 21); conveyor 3 runs at y 10
            // and is expected to stay out of the selection made at 5,0.
            game.Run("build FlatConveyor 0 0 0 20 0 0");
            game.Run("build FlatConveyor 21 0 0 40 0 0");
            game.Run("build FlatConveyor 0 10 0 30 10 0");
            // A lift after the second conveyor and a counter before the first.
            game.Run("build LiftFlat 41 0 0");
            game.Run("build Counter_IoPortShape_FlatConveyor -2 0 0");
            // Ctrl+T shows all 23 arrows. Clicking 5,0 on conveyor 1 narrows the view to its
            // network's 13 arrows and lists its parts in three colours: conveyors, the lift and
            // the counter.
            Assert.Contains("drew 23 x", game.Run("key Ctrl+T"));

            string selected = game.Run("key Mouse0 5,0");
            Assert.Contains("drew 13 x", selected);
            Assert.Contains("highlighted in #64B4FFB4: FlatConveyor #1, FlatConveyor #2", selected);
            Assert.Contains("highlighted in #FFC864B4: LiftFlat #4", selected);
            Assert.Contains("highlighted in #64FF96C8: Counter_IoPortShape_FlatConveyor #5", selected);
            // Right-clicking steps back: the first right-click returns to the full 23 arrows, and
            // the second closes the overview.
            Assert.Contains("drew 23 x", game.Run("key Mouse1 5,0"));
            Assert.Contains("FlowViewController deactivated", game.Run("key Mouse1 5,0"));
        }
    }
}
