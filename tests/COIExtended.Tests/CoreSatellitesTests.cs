/*
 * Checks Core's satellite network from start to finish: rockets put satellites into storage, the
 * control center deploys them, and receivers align and share what the network gives. Each test
 * builds entities in order so their ids are known: the control center is #1 and receivers follow
 * from #2. It then drives months with ticks. The helpers resolve the manager and receivers on
 * every call, so they also return the instances a load puts in place. Because alignment is random,
 * tests wait in bounded loops rather than for a fixed time.
 */
using System.IO;
using System.Linq;
using COIExtended.Core.Prototypes.Buildings.SatelliteControlCenter;
using COIExtended.Core.Prototypes.Buildings.SatelliteReceiver;
using COIExtended.Core.Space;
using GameHost;
using Mafi.Core.Entities.Static;
using Xunit;
using Assert = Xunit.Assert;

namespace COIExtended.Tests
{
    public class CoreSatellitesTests
    {
        /// <summary>
        /// 600 ticks bring the monthly network step: after 599 ticks nothing has happened yet, and
        /// the next tick runs it.
        /// </summary>
        private const string MONTH = "tick 600";

        private static SatellitesManager manager(Game game) => game.Resolver.Resolve<SatellitesManager>();

        /// <summary>
        /// Single throws when no receiver has the id, so a test using a wrong id fails here.
        /// </summary>
        private static SatelliteReceiver receiver(Game game, int id) => game.EntitiesManager.Entities.OfType<SatelliteReceiver>().Single(r => r.Id.Value == id);

        /// <summary>A control center (#1) with the satellites launched and deployed from its inspector.</summary>
        private static Game startWithNetwork(params string[] launches)
        {
            Game game = Game.Start("Core");
            // Built first in a fresh game, the control center gets id 1, which the inspect below
            // depends on.
            game.Run("build SatelliteControlCenter");
            foreach (string launch in launches)
                game.Run("launch " + launch);
            game.Run("inspect 1");
            // Deploy All is clicked on all five panels, so every stored type is deployed,
            // whichever launches were given.
            foreach (string panel in new[] { "Solar Power", "High-Efficiency", "Laser Communication", "Supercomputer", "Relay" })
                game.Run($"click {panel} Satellites Deploy All");
            return game;
        }

        /// <summary>Months pass until every receiver is aligned (each month a receiver aligns with a chance of 0.3 × health).</summary>
        private static void tickUntilAligned(Game game)
        {
            // The loop stops early once all receivers are aligned. At full health, one receiver
            // staying unaligned for all 40 months has a chance of 0.7^40, under one in a million.
            // The assertion below then reports it.
            for (int month = 0; month < 40 && game.EntitiesManager.Entities.OfType<SatelliteReceiver>().Any(r => !r.IsNetworkAligned); month++)
                game.Run(MONTH);
            Assert.All(game.EntitiesManager.Entities.OfType<SatelliteReceiver>(), r => Assert.True(r.IsNetworkAligned));
        }

        [Fact]
        public void ARocketCarriesSatellitesIntoStorage()
        {
            Game game = Game.Start("Core");

            // With no arguments, launch only lists the products a rocket may carry.
            Assert.Contains("Rockets may carry: Product_SolarSatellite, Product_SolarSatelliteHighNi, Product_CommsSatellite, Product_RelaySatellite, Product_SupercomputerSatellite.", game.Run("launch"));
            Assert.Contains("Launched a rocket with 3 Product_CommsSatellite.", game.Run("launch Product_CommsSatellite 3"));
            Assert.Contains("A rocket can't carry 5 Product_Iron.", game.Run("launch Product_Iron 5"));
            // Communication satellites are stored under the LaserComm type.
            Assert.Equal(3, manager(game).GetStoredCount(SatelliteType.LaserComm));
            Assert.Equal(3, manager(game).TotalSatellites);
        }

        [Fact]
        public void TheControlCenterSetsTargetsDeploysAndAutoDeploys()
        {
            Game game = Game.Start("Core");
            game.Run("build SatelliteControlCenter");
            game.Run("launch Product_RelaySatellite 10");
            game.Run("launch Product_SolarSatellite 100");
            game.Run("inspect 1");
            var center = game.EntitiesManager.Entities.OfType<SatelliteControlCenter>().Single();

            // "four" is not a number, so the target stays at its starting 0.
            game.Run("set Relay Satellites four");
            Assert.Equal(0, center.GetTargetCount(SatelliteType.Relay));
            game.Run("set Relay Satellites 4");
            game.Run("click Relay Satellites Auto-Deploy");
            // One tick is enough for auto-deploy to bring deployed relays up to the target of 4,
            // which leaves 6 of the 10 in storage.
            game.Run("tick 1");
            Assert.Equal(4, manager(game).GetDeployedCount(SatelliteType.Relay));
            Assert.Equal(6, manager(game).GetStoredCount(SatelliteType.Relay));

            game.Run("click Solar Power Satellites Deploy All");
            string ui = game.Run("ui");
            // 110 is the 10 relays plus the 100 solar satellites just deployed.
            Assert.Contains("DisplayWithIcon \"110\"", ui);
            Assert.Contains("DisplayWithIcon \"2274 kW\"", ui);
            Assert.Equal(100, manager(game).GetDeployedCount(SatelliteType.SolarPower));
        }

        [Fact]
        public void AReceiverAlignsWithItsModesNetworkAndReceivesItsShare()
        {
            Game game = Game.Start("Core");
            game.Run("build SatelliteControlCenter");
            game.Run("build SatelliteReceiver");
            // Receiver #2 is switched to supercomputing before any such satellites exist, so six
            // months pass without it aligning.
            game.Run("inspect 2");
            game.Run("set Receiver Mode Orbital supercomputing");
            for (int month = 0; month < 6; month++)
                game.Run(MONTH);
            Assert.False(receiver(game, 2).IsNetworkAligned);
            Assert.Equal(SatelliteReceiver.State.NotAligned, receiver(game, 2).CurrentState);

            game.Run("launch Product_SupercomputerSatellite 100");
            game.Run("inspect 1");
            game.Run("click Supercomputer Satellites Deploy All");
            tickUntilAligned(game);
            // After alignment, one more tick lets the receiver move to Working and take its share.
            game.Run("tick 1");

            Assert.Equal(SatelliteType.Supercomputer, receiver(game, 2).ReceiverType);
            Assert.Equal(SatelliteReceiver.State.Working, receiver(game, 2).CurrentState);
            // The receiver takes all the supercomputing the network has available, since it is the
            // only such receiver.
            Assert.Equal(manager(game).GetAvailableComputingForType(SatelliteType.Supercomputer), receiver(game, 2).CurrentReceivingComputing);
            Assert.True(receiver(game, 2).GenerateComputing().IsPositive);
        }

        [Fact]
        public void HigherPriorityReceiversAreServedFirstAndEqualOnesShare()
        {
            // 100 solar satellites give 2250 kW, less than one receiver's 10 MW.
            Game game = startWithNetwork("Product_SolarSatellite 100");
            game.Run("build SatelliteReceiver");
            game.Run("build SatelliteReceiver");
            game.Run("build SatelliteReceiver");
            tickUntilAligned(game);
            // A third each of what the network gave when the last one aligned (health wears a little each month).
            int third = receiver(game, 2).CurrentReceiving.Value;
            // 2250 kW split three ways is 750, and wear on health accounts for a slightly lower
            // value, down to 740.
            Assert.InRange(third, 740, 750);
            Assert.All(new[] { 3, 4 }, id => Assert.Equal(third, receiver(game, id).CurrentReceiving.Value));

            // A receiver takes its priority when it registers, as it does on a mode switch.
            typeof(StaticEntity).GetProperty("GeneralPriority").SetValue(receiver(game, 4), 5);
            game.Run("inspect 4");
            // Switching to Relay and back to Solar power makes the receiver register again, which
            // picks up the priority just set. The wait below covers any alignment the switch
            // costs.
            game.Run("set Receiver Mode Relay");
            game.Run("set Receiver Mode Solar power");
            tickUntilAligned(game);

            // With priority 5, receiver #4 takes up to the whole 2250 kW, and the two receivers of
            // equal lower priority get nothing.
            Assert.InRange(receiver(game, 4).CurrentReceiving.Value, 2200, 2250);
            Assert.Equal(0, receiver(game, 2).CurrentReceiving.Value);
            Assert.Equal(0, receiver(game, 3).CurrentReceiving.Value);
            // What the manager reports as allocated equals what the one served receiver takes.
            Assert.Equal(receiver(game, 4).CurrentReceiving, manager(game).GetAllocatedPowerForType(SatelliteType.SolarPower));
        }

        [Fact]
        public void EachMonthTheNetworkLosesSatellitesDecaysAndRelaysRegenerate()
        {
            // 10000 satellites lose one a month (failure rate floored at 0.01 %), each nonempty type at least one.
            Game game = startWithNetwork("Product_SolarSatellite 9000", "Product_RelaySatellite 1000");
            game.Run("tick 599");
            // After 599 ticks all 10000 are still deployed, because the monthly step has not run
            // yet.
            Assert.Equal(10000, manager(game).TotalSatellitesDeployed);

            string month = game.Run("tick 1");

            // Each type loses one satellite: 9000 becomes 8999 and 1000 becomes 999.
            Assert.Equal(8999, manager(game).GetDeployedCount(SatelliteType.SolarPower));
            Assert.Equal(999, manager(game).GetDeployedCount(SatelliteType.Relay));
            // Two lost at 5 % each and half the monthly wear (relays above the optimal ratio), then the regeneration's cap of 10 %.
            Assert.Contains("Relay health regen: +0.1000", month);
            // The wear term is 0.02 / 365 × 30 × 0.5, about 0.00082, so health ends near 0.99918,
            // compared to 4 decimal places.
            Assert.Equal(1f - 0.1f - 0.02f / 365f * 30f * 0.5f + 0.1f, manager(game).NetworkHealth, 4);

            // 20 satellites lose none, only health, and an aligned receiver gets what is left.
            game = startWithNetwork("Product_SolarSatellite 20");
            game.Run("build SatelliteReceiver");
            tickUntilAligned(game);
            game.Run(MONTH);
            Assert.Equal(manager(game).GetAvailablePowerForType(SatelliteType.SolarPower), receiver(game, 2).CurrentReceiving);
        }

        [Fact]
        public void CommunicationSatellitesFindALocationAfterTheCooldown()
        {
            Game game = startWithNetwork("Product_CommsSatellite 4000");
            // 3660 × 20 ticks is 73200, or 122 months of 600 ticks. After that, progress has begun
            // but no discovery has come yet.
            game.Run("tick " + 3660 * 20);
            Assert.Equal(0, manager(game).PendingDiscoveries);
            Assert.True(manager(game).DiscoveryProgress > 0f);

            // Up to 30 further months are allowed for the first discovery. The loop stops as soon
            // as one is pending.
            for (int month = 0; month < 30 && manager(game).PendingDiscoveries == 0; month++)
                game.Run(MONTH);

            Assert.Equal(1, manager(game).PendingDiscoveries);
            // Once the discovery is pending, progress is below 100, so it does not stay full.
            Assert.True(manager(game).DiscoveryProgress < 100f);
        }

        [Fact]
        public void SaveAndLoadKeepTheNetworkAndTheReceivers()
        {
            Game game = startWithNetwork("Product_SolarSatellite 100", "Product_RelaySatellite 10");
            // These 5 relays stay in storage, because Deploy All already ran in the helper before
            // they were launched.
            game.Run("launch Product_RelaySatellite 5");
            game.Run("set Relay Satellites 12");
            game.Run("build SatelliteReceiver");
            game.Run("build SatelliteReceiver");
            game.Run("inspect 3");
            // Receiver #2 keeps solar power and #3 is switched to Relay, so both modes must
            // survive the save.
            game.Run("set Receiver Mode Relay");
            tickUntilAligned(game);
            string file = Path.GetTempFileName();

            game.Run("save " + file);
            game.Run("load " + file);

            Assert.Equal(100, manager(game).GetDeployedCount(SatelliteType.SolarPower));
            Assert.Equal(5, manager(game).GetStoredCount(SatelliteType.Relay));
            Assert.Equal(12, game.EntitiesManager.Entities.OfType<SatelliteControlCenter>().Single().GetTargetCount(SatelliteType.Relay));
            Assert.Equal("Relay", receiver(game, 3).CurrentMode.Name);
            Assert.True(receiver(game, 2).IsNetworkAligned);
            Assert.True(receiver(game, 3).IsNetworkAligned);
            // As the only solar receiver, #2 takes the full 2250 kW of the 100 solar satellites.
            Assert.Equal(2250, receiver(game, 2).CurrentReceiving.Value);
            Assert.Equal(2, manager(game).GetAlignedReceiverCount(SatelliteType.SolarPower) + manager(game).GetAlignedReceiverCount(SatelliteType.Relay));
            // The load restores the receiver's electricity generator as well as its counts.
            Assert.True(receiver(game, 2).ElectricityGenerator != null);
        }
    }
}
