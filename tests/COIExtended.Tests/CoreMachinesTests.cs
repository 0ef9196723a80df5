/*
 * Checks the Core mod through the host's text commands. Where text is not enough, it reads Machine
 * entities and the static OverclockManager directly. Most tests concern overclocking: a cannery's
 * rate is set through the panel, typed input, copy or direct calls, and speed, power, maintenance,
 * workers, bounds, saving and reset are checked. The rest cover the machine inspector, shipyard
 * cargo, lift delay, reactors, the research window and the modded map editor.
 * OverclockManager.OverclockDict is reached through the type, so it outlives a single game, and
 * the last test expects a new game to start at the default speed.
 */
using System.IO;
using System.Linq;
using COIExtended.Core.Factory.Overclocking;
using GameHost;
using Mafi;
using Mafi.Core.Entities;
using Mafi.Core.Factory.Machines;
using Mafi.Core.Population;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;
using Mafi.Core.Research;
using Xunit;
using Assert = Xunit.Assert;

namespace COIExtended.Tests
{
    public class CoreMachinesTests
    {
        /// <summary>Core with the Overclocking technology researched and a cannery (#1: 100 kW, 4 workers, 2 maintenance a month) inspected.</summary>
        private static Game startWithInspectedCannery(bool researched = true)
        {
            Game game = Game.Start("Core");
            if (researched)
                game.Run("research Research_Overclocking");
            game.Run("build Cannery");
            game.Run("inspect 1");
            return game;
        }

        /// <summary>
        /// Looks up the entity as a Machine and unwraps it with .Value; ids follow build order from
        /// 1.
        /// </summary>
        private static Machine machine(Game game, int id) => game.EntitiesManager.GetEntity<Machine>(new EntityId(id)).Value;

        [Fact]
        public void OverclockPanelSetsTheRateThatTheMachineFollows()
        {
            Game game = startWithInspectedCannery();

            // At 200 % maintenance and workers double to 4 and 8. Power grows with the square of
            // the rate: 100 kW × 2² = 400 kW.
            Assert.Contains("set to 200%", game.Run("set Current Overclock 200"));
            string entities = game.Run("entities");
            Assert.Contains("SpeedFactor: 200%", entities);
            Assert.Contains("PowerRequired: 400 kW", entities);
            Assert.Contains("MaintenanceCosts: 4 Product_Maintenance1 a month (max 4)", entities);
            Assert.Contains("WorkersNeeded: 8", entities);

            // It works at that rate: the 150-step recipe ends in 75 steps, where a cannery at 100 % takes all 150.
            game.Run("build Cannery");
            // Cannery 2 stays at 100 % as the control. Both canneries get the same recipe and 10
            // cod, id 2 first, so only the rate differs.
            foreach (int id in new[] { 2, 1 })
            {
                game.Run("inspect " + id);
                game.Run("click Set recipes");
                game.Run("click RawFishFromCod");
                game.Run($"fill {id} 10 Product_Cod");
            }
            var rawFish = game.ProtosDb.GetOrThrow<ProductProto>(new Proto.ID("Product_RawFish"));
            // Ticks 74 + 1 put cannery 1's first output at step 75. The next 74 + 1 bring the
            // total to 150, where cannery 2's first output appears.
            game.Run("tick 74");
            Assert.Equal(Quantity.Zero, machine(game, 1).GetOutputQuantityFor(rawFish));
            game.Run("tick 1");
            Assert.Equal(new Quantity(13), machine(game, 1).GetOutputQuantityFor(rawFish));
            game.Run("tick 74");
            Assert.Equal(Quantity.Zero, machine(game, 2).GetOutputQuantityFor(rawFish));
            game.Run("tick 1");
            Assert.Equal(new Quantity(13), machine(game, 2).GetOutputQuantityFor(rawFish));

            // Setting 50 through the panel's field gives 50 %. Destroying the machine must then
            // drop its entry, keyed by entity id, from the dictionary.
            game.Run("set Overclocking Settings 50");
            Assert.Equal(50.Percent(), machine(game, 1).SpeedFactor);
            game.Run("destroy 1");
            Assert.False(OverclockManager.OverclockDict.ContainsKey(new EntityId(1)));
        }

        [Fact]
        public void TypedRatesAreReadAsPercentsClampedAndTextIsRefused()
        {
            Game game = startWithInspectedCannery();

            // 350 is above the 300 % bound and is clamped rather than refused. 5% with its sign is
            // read as 5 and raised to the 10 % floor. Text that is not a number leaves the last
            // rate, 10 %, in place.
            game.Run("set Current Overclock 350");
            Assert.Equal(300.Percent(), machine(game, 1).SpeedFactor);
            game.Run("set Current Overclock 5%");
            Assert.Equal(10.Percent(), machine(game, 1).SpeedFactor);
            game.Run("set Current Overclock abc");
            Assert.Equal(10.Percent(), machine(game, 1).SpeedFactor);
        }

        [Fact]
        public void OverclockPanelIsHiddenWithoutTheTechnology()
        {
            Game game = startWithInspectedCannery(researched: false);

            // Without the research the panel exists but is hidden, and the host finds no field to
            // set.
            Assert.Contains("PanelWithHeader \"Overclocking Settings\" [hidden]", game.Run("ui"));
            Assert.StartsWith("No field", game.Run("set Current Overclock 200"));
        }

        [Fact]
        public void CopyingAMachinesSettingsCarriesItsRate()
        {
            Game game = startWithInspectedCannery();
            game.Run("build Cannery");
            game.Run("set Current Overclock 250");

            // The copy output names the key the rate travels under, and cannery 2 must then run at
            // 250 %.
            Assert.Contains("COIExtended.OverclockRate", game.Run("copy 1 2"));
            Assert.Equal(250.Percent(), machine(game, 2).SpeedFactor);
        }

        [Fact]
        public void InspectorTogglesAndReordersRecipesBoostsAndClearsUnusedBuffers()
        {
            Game game = Game.Start("Core");
            game.Run("build AssemblyRoboticT1");
            game.Run("inspect 1");
            Assert.Contains("StatusDisplay \"No recipe\"", game.Run("ui"));
            game.Run("click Set recipes");
            game.Run("click EmptyCanProductionT4Iron");
            game.Run("click MechanicalPartsT2Assembly4");
            // Two recipes are assigned in click order. Dragging the second one's Mn steel ingot
            // row to slot 1 swaps them, as the assigned list then shows.
            Assert.Contains("from 2 to 1", game.Run("drag Mn steel ingot 1"));
            Assert.Equal(new[] { "MechanicalPartsT2Assembly4", "EmptyCanProductionT4Iron" }, machine(game, 1).RecipesAssigned.Select(r => r.Id.Value));

            // Iron is loaded, then the iron recipe is clicked again. The trash button that then
            // appears empties the input checked below: the first input of the prototype's first
            // recipe.
            game.Run("fill 1 5 Product_Iron");
            game.Run("click EmptyCanProductionT4Iron");
            // The trailing newline requires the icon line to end right after the name.
            Assert.Contains("ButtonIcon \"Trash128\"\n", game.Run("ui"));
            game.Run("click Trash128");
            Assert.Equal(Quantity.Zero, machine(game, 1).GetInputQuantityFor(machine(game, 1).Prototype.Recipes.First().AllInputs.First().Product));
            game.Run("click Boost");
            Assert.True(machine(game, 1).IsBoostRequested);

            game.Run("build MaintenanceDepotT4");
            game.Run("inspect 2");
            // The depot panel must carry exactly this header and tooltip, with nothing after them
            // on the line.
            Assert.Contains("PanelWithHeader \"Global maintenance demand\" (tooltip: Maintenance stored and needed across the settlement.)\n", game.Run("ui"));
        }

        [Fact]
        public void ShipyardSendsItsCargoOutOfItsConnectedPortsOverTicks()
        {
            Game game = Game.Start("Core");
            game.Run("build ShipyardAdvanced 0 0 0");
            game.Run("build ShipyardAdvanced 7 0 0");
            game.Run("fill 1 50 Product_Iron");
            game.Run("fill 1 20 Product_Water");

            // The shipyards sit 7 apart on x. After 3 ticks the first holds 47 iron and 17 water,
            // down from 50 and 20, and the second holds 3 of each, one unit of each product a
            // tick.
            game.Run("tick 3");
            string entities = game.Run("entities");
            Assert.Contains("Cargo: [47 Product_Iron, 17 Product_Water]", entities);
            Assert.Contains("Cargo: [3 Product_Iron, 3 Product_Water]", entities);
        }

        [Fact]
        public void LiftDelayBufferAndAnimationFollowWhatIsConnected()
        {
            Game game = Game.Start("Core");
            game.Run("build LiftFlat 0 0 0");
            game.Run("build FlatConveyor 5 0 0 9 0 0");
            game.Run("build LiftFlat 10 0 0");
            game.Run("build FlatConveyorT4 15 0 0 19 0 0");
            game.Run("build LiftFlat 20 0 0");

            // Splitting the listing on # and keeping pieces that mention Lift of leaves the three
            // lifts in build order. For lifts[2], 6 ticks is a quarter of 25 (6.25) cut to a whole
            // step, and 12 is 2 units for each of those 6.
            string[] lifts = game.Run("entities").Split("#").Where(e => e.Contains("Lift of")).ToArray();
            // Nothing connected: no flow, the base delay of 10 + 5 a tile over 3 tiles, and no buffer.
            Assert.Contains("MaxBufferSize: 0\n    AnimationSpeed: 100%\n    Delay: 25 ticks", lifts[0]);
            // 0.1 a step: the base speed and delay, a buffer of a unit a step of delay.
            Assert.Contains("MaxBufferSize: 25\n    AnimationSpeed: 100%\n    Delay: 25 ticks", lifts[1]);
            // 1.5 a step: four times as fast, a quarter of the delay, two units a step of it.
            Assert.Contains("MaxBufferSize: 12\n    AnimationSpeed: 400%\n    Delay: 6 ticks", lifts[2]);
        }

        [Fact]
        public void FusionReactorTurnsUpToThreeUnitsOfWaterIntoSteamAStepAndAnotherReactorOne()
        {
            Game game = Game.Start("Core");
            game.Run("build FusionReactor");
            game.Run("build NuclearReactor");
            // Both reactors get 100 water. After 10 ticks the fusion reactor is expected at 22
            // units of its steam, and the other reactor at 10, one a tick.
            game.Run("fill 1 100 Product_Water");
            game.Run("fill 2 100 Product_Water");

            game.Run("tick 10");
            string entities = game.Run("entities");
            Assert.Contains("SteamOut: 22/100 Product_SteamSp", entities);
            Assert.Contains("SteamOut: 10/100 Product_SteamHi", entities);
        }

        [Fact]
        public void ResearchWindowLaysTheTreeOutTopToBottomAndZoomsFurtherOut()
        {
            Game game = Game.Start("Core");

            game.Run("open ResearchWindow");
            // The zoom label shows the range reaching down to 0.01. Every parent node must then
            // have a smaller grid Y than each of its children, so the tree reads downward.
            Assert.Contains("Label \"Zoom 0.01 to 2\"", game.Run("ui"));
            var nodes = game.Resolver.Resolve<ResearchManager>().AllNodes;
            Assert.All(nodes, n => Assert.All(n.Parents, p => Assert.True(p.GridPosition.Y < n.GridPosition.Y, $"{p} above {n}")));
        }

        [Fact]
        public void ModdedMapEditorStartsWithCoreAndKeepsItWhenAMapIsLoadedOrResized()
        {
            // Each call opens a fresh game's new-game window and starts the modded editor from Mod
            // Settings. The last check therefore runs on an editor that has loaded no map.
            Game startEditor()
            {
                Game game = Game.Start("Core");
                game.Run("open NewGameWindow");
                game.Run("click Mod Settings");
                game.Run("click Open Modded Map Editor");
                return game;
            }

            Game game = startEditor();
            // A new editor lists the Core mod with the base ones. Loading Islands and resizing
            // must keep the mod in the map's list at the sizes given.
            Assert.Contains("mods [Core, Base, Unity, COIExtended-Core]", game.Run("mapeditor"));
            Assert.Contains("map editor of Maps/Islands.map (1024x1024), mods [COIExtended-Core]", game.Run("mapeditor load Islands"));
            Assert.Contains("(1536x768), mods [COIExtended-Core]", game.Run("mapeditor resize 1536 768"));
            Assert.Contains("(2048x1536), mods [COIExtended-Core]", startEditor().Run("mapeditor resize 2048 1536"));
        }

        [Fact]
        public void RatesOutsideTheBoundsAreRefusedAndAHundredPercentForgetsTheMachine()
        {
            Game game = startWithInspectedCannery();
            Machine cannery = machine(game, 1);

            // 9 % and 301 % lie just outside the 10 to 300 % bounds and are refused without
            // touching the dictionary. 300 % adds the machine, and 100 % is accepted but removes
            // it again, so only rates other than the default are stored.
            Assert.False(OverclockManager.TrySetOverclockRate(cannery, 9.Percent(), out _));
            Assert.False(OverclockManager.TrySetOverclockRate(cannery, 301.Percent(), out _));
            Assert.Empty(OverclockManager.OverclockDict);
            Assert.True(OverclockManager.TrySetOverclockRate(cannery, 300.Percent(), out _));
            Assert.True(OverclockManager.TrySetOverclockRate(cannery, 100.Percent(), out _));
            Assert.Empty(OverclockManager.OverclockDict);
        }

        [Fact]
        public void PatchedGettersScalePowerBySquareAndKeepOneWorker()
        {
            Game game = startWithInspectedCannery();
            Machine cannery = machine(game, 1);

            // At 10 % power is 100 kW × 0.1² = 1 kW. Workers, 4 × 0.1 = 0.4, are expected to be 1,
            // not 0.
            OverclockManager.TrySetOverclockRate(cannery, 10.Percent(), out _);
            Assert.Equal(1.Kw(), cannery.PowerRequired);
            Assert.Equal(1, ((IEntityWithWorkers)cannery).WorkersNeeded);
        }

        [Fact]
        public void RatesAreSavedWithTheGameAndANewGameForgetsThem()
        {
            Game game = startWithInspectedCannery();
            game.Run("set Current Overclock 200");
            // A fresh temp file is used, and saving then loading must restore cannery 1's 200 %.
            string file = Path.GetTempFileName();
            game.Run("save " + file);
            game.Run("load " + file);
            Assert.Equal(200.Percent(), machine(game, 1).SpeedFactor);

            // The new game's cannery gets id 1 again, the key under which the saved 200 % was
            // stored. It reads 100 % only if starting a game clears that state.
            Game next = Game.Start("Core");
            next.Run("build Cannery");
            Assert.Equal(Percent.Hundred, machine(next, 1).SpeedFactor);
        }
    }
}
