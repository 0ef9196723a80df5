/*
 * Checks Core's mod settings through the game's UI and through ModSettingsDb directly. The UI
 * tests open the new-game or settings window, change fields by their labels, and read the text
 * dump from "ui". The effects tests start a new game or load a save, then read the regenerated
 * protos. ModSettingsDb is one shared instance for the whole process, so Dispose puts the defaults
 * back after every test. The last tests build settings directly to check clamping, dropdown
 * parsing and a serialize and deserialize round trip.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using COIExtended.Core.UserSettings;
using GameHost;
using Mafi.Serialization;
using Xunit;
using Assert = Xunit.Assert;
using Ids = COIExtended.Core.Ids;

namespace COIExtended.Tests
{
    /// <summary>Core's mod settings: their tabs, their effects on a new game's protos, their saving, and the rules of their types.</summary>
    public class CoreSettingsTests : IDisposable
    {
        /// <summary>The settings live as long as the process, as in the game; each test leaves the defaults behind.</summary>
        public void Dispose() => ModSettingsDb.Instance.RestoreDefaults();

        /// <summary>
        /// Returns the first line of the dump that contains the text, trimmed. First throws if no
        /// line matches.
        /// </summary>
        private static string line(string output, string text) => output.Split('\n').First(l => l.Contains(text)).Trim();

        [Fact]
        public void NewGameWindowShowsTheThirtySettingsInTheModSettingsTabAndTheyUpdateTheDb()
        {
            Game game = Game.Start("Core");

            game.Run("open NewGameWindow");
            string ui = game.Run("ui");
            game.Run("click Mod Settings");
            game.Run("set Allow All Product Storage on");
            game.Run("set Shipyard Cargo Capacity Quantity 650");
            game.Run("set Base Train Capacity Multiplier 3.5");
            game.Run("set Vehicle Cargo Pickup Duration Fast");

            // Takes the part of the dump before the first six-space-indented Column. Keeps the
            // lines starting with an eight-space ButtonText and takes the text between the first
            // pair of quotes, which gives the tab names in order.
            string[] tabs = ui.Split("      Column")[0].Split('\n').Where(l => l.StartsWith("        ButtonText")).Select(l => l.Split('"')[1]).ToArray();
            Assert.Equal(new[] { "Map", "Mod Settings", "RWG Options", "Game settings" }, tabs);
            // The Mod Settings tab's part of the dump runs from ModSettingsTab up to
            // MapSettingsWindow.
            string settingsTab = ui.Split("ModSettingsTab")[1].Split("MapSettingsWindow")[0];
            // Text fields, toggles and dropdowns together must come to 30 controls.
            Assert.Equal(30, settingsTab.Split('\n').Count(l => l.Contains("TextField [") || l.Contains("Toggle [") || l.Contains("Dropdown [")));
            // Three lines reading only "Column" at an indent of exactly 10 spaces mean the
            // settings are laid out in three columns.
            Assert.Equal(3, settingsTab.Split('\n').Count(l => l.Trim() == "Column" && l.Length - l.TrimStart().Length == 10));
            Assert.Contains("Dropdown [Flat Conveyor Belt T1 Throughput] = 60 (default)", settingsTab);
            ModSettingsDb db = ModSettingsDb.Instance;
            Assert.True(db.GetInnerSettingValue<ModSettingBool>(Ids.Settings.AllowAllProductStorage).Value);
            Assert.Equal(650, db.GetInnerSettingValue<ModSettingInt>(Ids.Settings.ShipyardCargoCapacityQuantity).Value);
            Assert.Equal(3.5f, db.GetInnerSettingValue<ModSettingFloat>(Ids.Settings.BaseTrainCapacityMultiplier).Value);
            // Fast is stored as the dropdown's option index, here 1.
            Assert.Equal(1, db.GetInnerSettingValue<ModSettingDropdown>(Ids.Settings.VehicleCargoPickupDuration).Value);
        }

        [Fact]
        public void FieldsRefuseValuesOutOfRangeOrNotNumbersAndShowTheLastAccepted()
        {
            Game game = Game.Start("Core");
            game.Run("open NewGameWindow");
            game.Run("click Mod Settings");
            // A player whose system writes decimals with a comma types them with the dot that the field takes.
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");

            game.Run("set Base Train Capacity Multiplier 4");
            // 20 is out of range, so it is refused and the field shows 4.00, the last value it
            // accepted.
            string tooHigh = game.Run("set Base Train Capacity Multiplier 20");
            // "abc" is not a number, so the field keeps 400, the value it held from the start.
            string notNumber = game.Run("set Shipyard Cargo Capacity Quantity abc");

            Assert.Contains("TextField [Base Train Capacity Multiplier] = 4.00", tooHigh);
            Assert.Equal(4f, ModSettingsDb.Instance.GetInnerSettingValue<ModSettingFloat>(Ids.Settings.BaseTrainCapacityMultiplier).Value);
            Assert.Contains("TextField [Shipyard Cargo Capacity Quantity] = 400", notNumber);
            Assert.Equal(400, ModSettingsDb.Instance.GetInnerSettingValue<ModSettingInt>(Ids.Settings.ShipyardCargoCapacityQuantity).Value);
            // Under de-DE, which writes decimals with a comma, "2.5" typed with a dot is still
            // read as 2.5.
            game.Run("set Base Train Capacity Multiplier 2.5");
            Assert.Equal(2.5f, ModSettingsDb.Instance.GetInnerSettingValue<ModSettingFloat>(Ids.Settings.BaseTrainCapacityMultiplier).Value);
            CultureInfo.CurrentCulture = culture;
        }

        [Fact]
        public void NewGameRegistersTheModsAnewWithTheSettingsChosenBeforeIt()
        {
            Game game = Game.Start("Core");
            game.Run("open NewGameWindow");
            game.Run("click Mod Settings");
            foreach (string set in new[] { "Shipyard Cargo Capacity Quantity 500", "Vehicle Cargo Pickup Duration Slowest", "Ore Sorting Plant Base Capacity Tiny",
                         "Base Train Capacity Multiplier 5", "Remove Storage Throughput Limit off", "Liquid Dump Recipe Multiplier 5x",
                         "Food Market Capacity Multiplier 1x", "Flat Conveyor Belt T1 Throughput 600", "Transport Electricity Multiplier 0.5",
                         "Transport Construction Multiplier 2", "Transport Maintenance Multiplier 3x", "Allow All Product Storage on" })
                game.Run("set " + set);

            // Starting the new game registers the mods again, so the protos below are built from
            // the settings chosen above.
            string newGame = game.Run("newgame abc123");

            Assert.Contains("New game (seed abc123), world map by NewMapGenerator", newGame);
            Assert.Contains("CargoCapacity: 500", game.Run("protos ShipyardAdvanced"));
            Assert.Contains("CargoPickupDuration: 80 ticks", game.Run("protos TruckT1"));
            Assert.Contains("InputBufferCapacity: 100", game.Run("protos OreSortingPlant"));
            Assert.Contains("Capacity: 300", game.Run("protos WagonT1Loose"));
            Assert.Contains("TransferLimit: 20", game.Run("protos StorageLoose"));
            Assert.Contains("IsStorable: True", game.Run("protos Product_Maintenance1"));
            Assert.Contains("WasteWaterDumping: 10 Product_WasteWater", game.Run("protos WasteDump"));
            Assert.Contains("CapacityPerBuffer: 200", game.Run("protos SettlementFoodModule"));
            string conveyors = game.Run("protos FlatConveyor");
            // The expected text includes the newline and indentation, so these three properties
            // must appear next to each other in this order.
            Assert.Contains("ThroughputPerTick: 1\n    PortsShape: IoPortShape_FlatConveyor\n    ElectricityPer100Tiles: 10 kW", conveyors);
            Assert.Contains("Costs: 56 Product_ConstructionParts4, 168 Product_Rubber; 0 workers, maintenance 6 Product_Maintenance1", conveyors);
            // Reopening the window after the new game shows 500 again, so the chosen value
            // outlives the game's creation.
            game.Run("open NewGameWindow");
            Assert.StartsWith("TextField [Shipyard Cargo Capacity Quantity] = 500", line(game.Run("ui"), "Shipyard Cargo Capacity"));
        }

        [Fact]
        public void SettingsWindowShowsOneModSettingsTabWithTheCurrentValues()
        {
            Game game = Game.Start("Core");
            game.Run("open NewGameWindow");
            game.Run("click Mod Settings");
            game.Run("set Shipyard Cargo Capacity Quantity 500");
            game.Run("newgame");

            game.Run("open SettingsWindow");
            // The window is opened twice, yet the check below finds only one Mod Settings tab
            // button, so a second opening adds no second tab.
            game.Run("open SettingsWindow");
            game.Run("click Mod Settings");
            string ui = game.Run("ui");

            Assert.Single(ui.Split('\n'), l => l.Contains("ButtonText \"Mod Settings\""));
            Assert.StartsWith("TextField [Shipyard Cargo Capacity Quantity] = 500", line(ui, "Shipyard Cargo Capacity"));
            // With a game running, the map editor button is disabled while the train multiplier
            // can still be edited.
            Assert.EndsWith("[disabled]", line(ui, "Open Modded Map Editor"));
            Assert.DoesNotContain("[disabled]", line(ui, "Base Train Capacity Multiplier"));
        }

        [Fact]
        public void LoadingASaveBringsBackItsSettings()
        {
            Game game = Game.Start("Core");
            game.Run("open SettingsWindow");
            game.Run("click Mod Settings");
            game.Run("set Shipyard Cargo Capacity Quantity 500");
            string file = Path.GetTempFileName();
            game.Run("save " + file);
            // 600 is set after saving, so the load below must bring back the saved 500 both in the
            // database and in the protos.
            game.Run("set Shipyard Cargo Capacity Quantity 600");

            string loaded = game.Run("load " + file);

            Assert.Contains("Loaded saved game from mod version 120", loaded);
            Assert.Equal(500, ModSettingsDb.Instance.GetInnerSettingValue<ModSettingInt>(Ids.Settings.ShipyardCargoCapacityQuantity).Value);
            Assert.Contains("CargoCapacity: 500", game.Run("protos ShipyardAdvanced"));
        }

        [Fact]
        public void IntAndFloatSettingsClampIntoTheirRange()
        {
            // Here 50 is above the maximum of 10 and is clamped to it, and -3 is clamped up to the
            // minimum of 1.
            var count = new ModSettingInt("Count", "d", 50, 1, 10);
            // A start of 0.5 is raised to the minimum of 1, and 7 is lowered to the maximum of 2.
            var factor = new ModSettingFloat("Factor", "d", 0.5f, 1f, 2f);

            Assert.Equal(10, count.Value);
            Assert.Equal(1, count.SetValue(-3).Value);
            Assert.Equal(1f, factor.Value);
            Assert.Equal(2f, factor.SetValue(7f).Value);
            // A minimum greater than the maximum is refused with ArgumentException.
            Assert.Throws<ArgumentException>(() => new ModSettingFloat("Factor", "d", 1f, 2f, 1f));
        }

        [Fact]
        public void DropdownsParseTheSelectedOptionsNumberAndFallBackToTheFirstOption()
        {
            // Index 2 selects "3x (default)", whose number 3 is what AsInt returns.
            var multiplier = new ModSettingDropdown("Multiplier", "d", 2, new[] { "1x", "2x", "3x (default)", "4x" });
            // Index 1 selects "x1.5 fast", which AsFloat reads as 1.5. AsInt and AsEnum both come
            // out as 1, and DayOfWeek's 1 is Monday.
            var speed = new ModSettingDropdown("Speed", "d", 1, new[] { "x0.5 slow", "x1.5 fast" });

            Assert.Equal(3, multiplier.AsInt());
            Assert.Equal(1.5f, speed.AsFloat());
            Assert.Equal(1, speed.AsInt());
            Assert.Equal(DayOfWeek.Monday, speed.AsEnum<DayOfWeek>());
            // 9 is past the last of the four options, so the value falls back to 0, the first
            // option.
            Assert.Equal(0, multiplier.SetValue(9).Value);
            // "Instant" has no number in it, so AsInt throws FormatException.
            Assert.Throws<FormatException>(() => new ModSettingDropdown("Mode", "d", 0, new[] { "Instant" }).AsInt());
        }

        [Fact]
        public void EverySettingTypeComesBackEqualFromItsSerializedForm()
        {
            // Covers each setting type, with and without bounds, a null description and both
            // values of ModProperty's last argument, so every serialized branch is read back.
            IModSetting[] settings =
            {
                new ModProperty(new ModSettingBool("Flag", "d", true), "Logistics", true),
                new ModProperty(new ModSettingInt("Count", "d", 7, 1, 10), "Gameplay", false),
                new ModProperty(new ModSettingInt("Unbounded", null, -5), "Gameplay", true),
                new ModProperty(new ModSettingFloat("Factor", "d", 1.25f, 0.5f, 4f), "Trains", true),
                new ModProperty(new ModSettingFloat("Free", "d", 3.5f), "Trains", true),
                new ModProperty(new ModSettingDropdown("Pick", "d", 1, new[] { "a", "b", "c" }), "Throughput", true),
            };
            var stream = new MemoryStream();
            var writer = new BlobWriter(stream);
            foreach (IModSetting setting in settings)
                setting.Serialize(writer);
            // Flush writes out what the writer still holds before the stream is rewound and read.
            writer.Flush();
            stream.Position = 0;
            var reader = new BlobReader(stream);

            foreach (IModSetting setting in settings)
                Assert.Equal(setting, ModProperty.Deserialize(reader));
            // The reader has to end exactly at the end of the stream, so each setting must read
            // back as many bytes as it wrote.
            Assert.Equal(stream.Length, stream.Position);
        }
    }
}
