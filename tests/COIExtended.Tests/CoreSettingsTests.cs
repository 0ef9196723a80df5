using System;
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

        private static string line(string output, string text) => output.Split('\n').First(l => l.Contains(text)).Trim();

        [Fact]
        public void SettingsWindowShowsOneModSettingsTabWithTheCurrentValues()
        {
            Game game = Game.Start("Core");

            game.Run("open SettingsWindow");
            game.Run("open SettingsWindow");
            game.Run("click Mod Settings");
            string ui = game.Run("ui");

            Assert.Single(ui.Split('\n'), l => l.Contains("ButtonText \"Mod Settings\""));
            Assert.StartsWith("TextField [Shipyard Cargo Capacity Quantity] = 400", line(ui, "Shipyard Cargo Capacity"));
            Assert.EndsWith("[disabled]", line(ui, "Open Modded Map Editor"));
            Assert.DoesNotContain("[disabled]", line(ui, "Base Train Capacity Multiplier"));
        }

        [Fact]
        public void FieldsRefuseValuesOutOfRangeOrNotNumbersAndShowTheLastAccepted()
        {
            Game game = Game.Start("Core");
            game.Run("open SettingsWindow");
            game.Run("click Mod Settings");

            game.Run("set Base Train Capacity Multiplier 4");
            string tooHigh = game.Run("set Base Train Capacity Multiplier 20");
            string notNumber = game.Run("set Shipyard Cargo Capacity Quantity abc");

            Assert.Contains("TextField [Base Train Capacity Multiplier] = 4.00", tooHigh);
            Assert.Equal(4f, ModSettingsDb.Instance.GetInnerSettingValue<ModSettingFloat>(Ids.Settings.BaseTrainCapacityMultiplier).Value);
            Assert.Contains("TextField [Shipyard Cargo Capacity Quantity] = 400", notNumber);
            Assert.Equal(400, ModSettingsDb.Instance.GetInnerSettingValue<ModSettingInt>(Ids.Settings.ShipyardCargoCapacityQuantity).Value);
        }

        [Fact]
        public void IntAndFloatSettingsClampIntoTheirRange()
        {
            var count = new ModSettingInt("Count", "d", 50, 1, 10);
            var factor = new ModSettingFloat("Factor", "d", 0.5f, 1f, 2f);

            Assert.Equal(10, count.Value);
            Assert.Equal(1, count.SetValue(-3).Value);
            Assert.Equal(1f, factor.Value);
            Assert.Equal(2f, factor.SetValue(7f).Value);
            Assert.Throws<ArgumentException>(() => new ModSettingFloat("Factor", "d", 1f, 2f, 1f));
        }

        [Fact]
        public void DropdownsParseTheSelectedOptionsNumberAndFallBackToTheFirstOption()
        {
            var multiplier = new ModSettingDropdown("Multiplier", "d", 2, new[] { "1x", "2x", "3x (default)", "4x" });
            var speed = new ModSettingDropdown("Speed", "d", 1, new[] { "x0.5 slow", "x1.5 fast" });

            Assert.Equal(3, multiplier.AsInt());
            Assert.Equal(1.5f, speed.AsFloat());
            Assert.Equal(1, speed.AsInt());
            Assert.Equal(DayOfWeek.Monday, speed.AsEnum<DayOfWeek>());
            Assert.Equal(0, multiplier.SetValue(9).Value);
            Assert.Throws<FormatException>(() => new ModSettingDropdown("Mode", "d", 0, new[] { "Instant" }).AsInt());
        }

        [Fact]
        public void EverySettingTypeComesBackEqualFromItsSerializedForm()
        {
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
            writer.Flush();
            stream.Position = 0;
            var reader = new BlobReader(stream);

            foreach (IModSetting setting in settings)
                Assert.Equal(setting, ModProperty.Deserialize(reader));
            Assert.Equal(stream.Length, stream.Position);
        }
    }
}
