/*
 * Runs the Tweaks host through text commands to check its window, the speed keys, the gameplay
 * patches gated by TweakFlags, the rendering toggles over save and load, the vehicle replacer, the
 * paint preview, the forestry inspector and how inspectors are gathered. TweakFlags are static, so
 * their values outlive a game and a test; the constructor clears them, and xUnit makes a new
 * instance of the class for each test, so every test begins with the flags off. Most tests open
 * the window with F9 first, through openTweaks or directly, before clicking or setting its
 * controls.
 */
using System.Linq;
using COIExtended.Tweaks;
using GameHost;
using Mafi;
using Mafi.Collections;
using Mafi.Core.Buildings.Forestry;
using Mafi.Core.Vehicles;
using Xunit;
using Assert = Xunit.Assert;

namespace COIExtended.Tests
{
    public class TweaksTests
    {
        /// <summary>The tweaks are static and start off in the game; each test starts from there.</summary>
        public TweaksTests()
        {
            TweakFlags.FreeCameraEnabled = TweakFlags.UnlimitedMiningArea = TweakFlags.UnlimitedTowerArea = false;
            TweakFlags.DisableCloudRendering = TweakFlags.DisableFogRendering = TweakFlags.DisableWeatherRendering = false;
        }

        /// <summary>
        /// Fails the calling test early if F9 does not activate the window's controller.
        /// </summary>
        private static Game openTweaks()
        {
            Game game = Game.Start("Tweaks");
            Assert.Contains("TweaksWindow.Controller activated", game.Run("key F9"));
            return game;
        }

        [Fact]
        public void F9AndTheHudButtonOpenTheTweaksWindowWithItsTabs()
        {
            string ui = openTweaks().Run("ui");

            Assert.Contains("TweaksWindow [F9] \"Tweaks Extended\"", ui);
            Assert.Contains("ButtonText \"Gameplay & Presets\" [selected]", ui);
            Assert.Contains("Toggle [Disable Weather] = off", ui);
            // A second game opens the window from the HUD button instead of F9.
            Game game = Game.Start("Tweaks");
            game.Run("open HudController");
            game.Run("click Tweaks");
            Assert.Contains("ButtonText \"Coming Soon\"", game.Run("ui"));
            // F9 toggles: pressing it with the window open closes it, leaving nothing open.
            Assert.Contains("TweaksWindow.Controller deactivated", game.Run("key F9"));
            Assert.Equal("Nothing is open.", game.Run("ui").Trim());
        }

        [Fact]
        public void SpeedKeysGoPastThreeUpToFifteenAndZeroPauses()
        {
            Game game = Game.Start("Tweaks");
            game.Run("open HudController");
            for (int i = 0; i < 3; i++)
                game.Run("key KeypadPlus");

            // After three presses the fourth schedules speed 5; fifteen more stop at 15, which
            // shows it is the top speed.
            Assert.Contains("scheduled GameSpeedChangeCmd(5)", game.Run("key KeypadPlus"));
            Assert.Contains("Display \"Speed 5x\"", game.Run("ui"));
            for (int i = 0; i < 15; i++)
                game.Run("key KeypadPlus");
            Assert.Contains("Display \"Speed 15x\"", game.Run("ui"));
            game.Run("key Space");
            Assert.Contains("Display \"Paused\"", game.Run("ui"));
            // Clicking Pause while paused resumes at the speed held before, 15.
            game.Run("click Pause");
            Assert.Contains("Display \"Speed 15x\"", game.Run("ui"));
            // From the speed that key 1 selects, one KeypadMinus press pauses.
            game.Run("key 1");
            game.Run("key KeypadMinus");
            Assert.Contains("Display \"Paused\"", game.Run("ui"));
        }

        [Fact]
        public void PatchesChangeWhatTheGameComputesOnceTheirTogglesAreOn()
        {
            Game game = openTweaks();
            // The three toggles are switched on before the camera is zoomed and the designation
            // tool opened.
            foreach (string toggle in new[] { "Free Camera", "Unlimited Designations", "Unlimited Tower Area" })
                game.Run($"set {toggle} on");
            for (int i = 0; i < 3; i++)
                game.Run("key PageDown");
            game.Run("open TerrainDesignationController");

            // The fourth PageDown reports the camera's state; the radius of 1600 tiles, against
            // 500 in the next test, is the free camera's effect.
            Assert.Contains("Camera: orbit radius 1600 tiles, terrain clipping off, damping released", game.Run("key PageDown"));
            // With the toggle on, the drag reaches (1000, 1000); with it off, the next test shows
            // it clipped at (124, 124).
            Assert.Contains("Designated 63001 mining designations from (0, 0) to (1000, 1000)", game.Run("key Mouse0 0,0 1000,1000"));
            game.Run("build ForestryTower");
            game.Run("inspect 1");
            // The tower's area editor allows edges up to 10000 tiles with the toggle on, and 80
            // with it off.
            Assert.Contains("Editing area: edges up to 10000 tiles", game.Run("click Edit area"));
        }

        [Fact]
        public void WithTheTogglesOffTheGameKeepsItsLimits()
        {
            Game game = openTweaks();
            // Switching on and then off checks that off restores the game's limits, not just that
            // they start that way.
            game.Run("set Unlimited Designations on");
            game.Run("set Unlimited Designations off");
            for (int i = 0; i < 3; i++)
                game.Run("key PageDown");
            game.Run("open TerrainDesignationController");

            Assert.Contains("Camera: orbit radius 500 tiles, terrain clipping on, damping on", game.Run("key PageDown"));
            Assert.Contains("Designated 1024 mining designations from (0, 0) to (124, 124)", game.Run("key Mouse0 0,0 1000,1000"));
            game.Run("build ForestryTower");
            game.Run("inspect 1");
            Assert.Contains("Editing area: edges up to 80 tiles", game.Run("click Edit area"));
        }

        [Fact]
        public void CloudsFogAndWeatherGoAtOnceAndStayOffWhenTheGameLoads()
        {
            Game game = openTweaks();

            Assert.Contains("Clouds rendering off", game.Run("set Disable Clouds on"));
            Assert.Contains("Fog rendering off", game.Run("set Disable Fog on"));
            Assert.Contains("Weather effects hidden", game.Run("set Disable Weather on"));
            string file = System.IO.Path.GetTempFileName();
            game.Run($"save {file}");
            string load = game.Run($"load {file}");
            // Loading a save applies all three again, reported in the order clouds, weather, fog.
            Assert.Contains("Clouds rendering off\nWeather effects hidden\nFog rendering off", load.Replace("\r", ""));
            // A fresh game opening the window reports no change to clouds.
            Assert.DoesNotContain("Clouds rendering off", Game.Start("Tweaks").Run("open TweaksWindow"));
        }

        [Fact]
        public void VehicleReplacerReplacesTheChosenVehiclesUpToTheLimit()
        {
            Game game = Game.Start("Tweaks");
            // Three TruckT1 and one TruckT2 are built; the two dropdowns pick Pickup truck to
            // replace and Large truck as the replacement.
            foreach (string vehicle in new[] { "TruckT1", "TruckT1", "TruckT1", "TruckT2" })
                game.Run($"build {vehicle}");
            game.Run("key F9");
            game.Run("click Select");
            game.Run("click Pickup truck");
            game.Run("click Select");
            game.Run("click Large truck");
            game.Run("set Limit 2");

            string options = game.Run("ui").Replace("\r", "");
            // Both counts are 3, the TruckT1 vehicles, none of them assigned to anything.
            Assert.Contains("Label \"All:\"\n                    Label \"3\"", options);
            Assert.Contains("Label \"Unassigned:\"\n                    Label \"3\"", options);
            game.Run("click Start");
            // One tick runs the replacement task; the limit of 2 leaves one TruckT1.
            game.Run("tick");
            string ui = game.Run("ui");
            Assert.Contains("Title \"Completed tasks\"\n", ui.Replace("\r", ""));
            Assert.Contains("Display \"2\"", ui);
            Assert.Contains("StatusDisplay \"Completed\"", ui);
            string entities = game.Run("entities");
            // Splitting on a name gives one more piece than it has matches, hence the minus one.
            Assert.Equal(3, entities.Split("Vehicle of TruckT2").Length - 1);
            Assert.Equal(1, entities.Split("Vehicle of TruckT1").Length - 1);
        }

        [Fact]
        public void AChangedAssigneeListFiltersTheTaskByAllAsItShows()
        {
            Game game = Game.Start("Tweaks");
            foreach (string entity in new[] { "ForestryTower", "TruckT1", "TruckT1" })
                game.Run($"build {entity}");
            game.Run("key F9");
            game.Run("click Select");
            game.Run("click Pickup truck");
            game.Run("click Select");
            game.Run("click Large truck");
            game.Run("set Filter Unassigned:");
            // The game assigns a truck to the tower, which joins the assignee list: the filter shows All again.
            ForestryTower tower = game.EntitiesManager.Entities.OfType<ForestryTower>().Single();
            Vehicle truck = game.EntitiesManager.Entities.OfType<Vehicle>().First();
            // Both the truck's AssignedTo and the tower's AllVehicles list are set, the list
            // through a cast to Lyst<Vehicle>.
            truck.AssignedTo = Option.Some<IEntityAssignedWithVehicles>(tower);
            ((Lyst<Vehicle>)tower.AllVehicles).Add(truck);
            Assert.Contains("Dropdown = All:", game.Run("ui"));

            game.Run("click Start");
            game.Run("tick");
            // With the filter back at All, both trucks are replaced.
            Assert.Equal(2, game.Run("entities").Split("Vehicle of TruckT2").Length - 1);
        }

        [Fact]
        public void StartIsRefusedUntilTwoDifferentVehiclesAreChosen()
        {
            Game game = Game.Start("Tweaks");
            game.Run("build TruckT1");
            game.Run("key F9");

            // The tooltip tells why Start is disabled: no vehicles chosen yet, then the same one
            // chosen twice.
            Assert.Contains("ButtonText \"Start\" (tooltip: Select both vehicles) [disabled]", game.Run("ui"));
            game.Run("click Select");
            game.Run("click Pickup truck");
            game.Run("click Select");
            game.Run("click Pickup truck");
            Assert.Contains("ButtonText \"Start\" (tooltip: The vehicles are the same) [disabled]", game.Run("ui"));
            // Clicking it anyway is refused by the host.
            Assert.Contains("is disabled", game.Run("click Start"));
        }

        [Fact]
        public void TrainsAndPaintTabsOpenAndThePreviewTakesTheClampedColour()
        {
            Game game = openTweaks();

            game.Run("click Train Tweaks");
            Assert.Contains("TrainsTweakTab\n        Column\n          Title \"Static Fields\"", game.Run("ui").Replace("\r", ""));
            game.Run("click Paint Mode");
            game.Run("set R: 128");
            // G is typed as 300 and shown as FF, so the channel is clamped to 255; R 128 shows as
            // 80, and B still has FF.
            game.Run("set G: 300");
            Assert.Contains("Label (background: #80FFFFFF)", game.Run("ui"));
            // A non-number for B leaves the colour as it was.
            game.Run("set B: x");
            Assert.Contains("Label (background: #80FFFFFF)", game.Run("ui"));
            game.Run("set B: 0");
            Assert.Contains("Label (background: #80FF00FF)", game.Run("ui"));
        }

        [Fact]
        public void ForestryInspectorSetsTheCutAndShowsTheMaxThroughput()
        {
            Game game = Game.Start("Tweaks");
            game.Run("build ForestryTower");

            Assert.Equal("Opened CustomForestryTowerInspector on ForestryTower #1.", game.Run("inspect 1").Trim());
            // The percent chosen in the dropdown is stored on the tower as TargetHarvestPercent.
            game.Run("set Cut trees at: 60%");
            Assert.Contains("TargetHarvestPercent: 60%", game.Run("entities"));
            game.Run("click Edit designations");
            // Drags a designation area with the left button, from (0, 0) to (39, 39), before the
            // yield and throughput are read.
            game.Run("key Mouse0 0,0 39,39");
            string ui = game.Run("ui");
            Assert.Contains("Label \"4.8 years\"", ui);
            Assert.Contains("DisplayWithIcon \"100\"", ui);
            Assert.Contains("DisplayWithIcon \"8.456\"", ui);
            // The right button closes the designation tool, and the throughput shown stays 8.456
            // after it.
            Assert.Contains("ForestryDesignationController deactivated", game.Run("key Mouse1"));
            Assert.Contains("DisplayWithIcon \"8.456\"", game.Run("ui"));
        }

        [Fact]
        public void NoCutHidesTheYieldAndGivesNoThroughput()
        {
            Game game = Game.Start("Tweaks");
            game.Run("build ForestryTower");
            game.Run("inspect 1");
            game.Run("click Edit designations");
            game.Run("key Mouse0 0,0 39,39");
            // Setting NoTreeCut after designating stores 0% and gives a throughput of 0.
            game.Run("set Cut trees at: NoTreeCut");

            string ui = game.Run("ui");
            Assert.Contains("TargetHarvestPercent: 0%", game.Run("entities"));
            // The yield row holding the growth time is hidden rather than removed.
            Assert.Contains("Row [hidden]\n      Label \"8 years\"", ui.Replace("\r", ""));
            Assert.Contains("Label \"Max Throughput\"", ui);
            Assert.Contains("DisplayWithIcon \"0\"\n        Label \"/ 60 (clock)\"", ui.Replace("\r", ""));
        }

        [Fact]
        public void InspectorsManagerNoLongerHoldsTweaks()
        {
            // With ItemSink loaded too, the start output lists the sources of the inspectors, and
            // the Tweaks mod is not among them.
            Game game = Game.Start("Tweaks", "ItemSink");

            Assert.Contains("InspectorsManager: inspectors taken from Core, Base, Unity, COIExtended-ItemSink.", game.StartOutput);
        }
    }
}
