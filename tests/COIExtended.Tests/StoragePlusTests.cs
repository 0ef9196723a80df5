/*
 * Tests for the StoragePlus mod. They drive a loose storage through its inspector with "set",
 * "click" and "fill", then read the results from the "entities", "ui" and "protos" dumps.
 * openStorage builds storage #1 and checks that the StoragePlusInspector opens, so every test
 * using it starts with the inspector open. Most of them pick Coal first, because with no stored
 * product the fields are disabled, as the last test shows.
 */
using System.Linq;
using GameHost;
using HarmonyLib;
using Mafi;
using Mafi.Core.Buildings.Storages;
using Xunit;
using Assert = Xunit.Assert;

namespace COIExtended.Tests
{
    public class StoragePlusTests
    {
        /// <summary>A game with StoragePlus, a loose storage built (#1) and its inspector open.</summary>
        private static Game openStorage()
        {
            Game game = Game.Start("StoragePlus");
            game.Run("build StorageLoose");
            Assert.Equal("Opened StoragePlusInspector on StorageLoose #1.", game.Run("inspect 1").Trim());
            return game;
        }

        [Fact]
        public void EntryClassAppliesItsThreePatchesAndMakesSliderStepsOnePercent()
        {
            // The static step is set to 10% first, so the later 1% assert proves the mod set it
            // during this run.
            LogisticsBuffer.SingleStep = 10.Percent();
            Game game = openStorage();
            game.Run("set Stored product Coal");

            Assert.Equal(1.Percent(), LogisticsBuffer.SingleStep);
            // Counts patched methods whose owners include "StoragePlus"; there must be exactly
            // three.
            Assert.Equal(3, Harmony.GetAllPatchedMethods().Count(m => Harmony.GetPatchInfo(m).Owners.Contains("StoragePlus")));
            // A value of 57 is not a multiple of 10, and it is accepted as typed.
            Assert.Contains("BufferSlider [Output to belts] = 57%", game.Run("set Output to belts 57"));
        }

        [Fact]
        public void StorageProtosLoseTheirTransferLimits()
        {
            string output = Game.Start("StoragePlus").Run("protos Storage");

            // Both storage protos get int.MaxValue as their transfer limit and a one-tick
            // duration.
            Assert.Equal(2, output.Split("TransferLimit: 2147483647").Length - 1);
            Assert.Equal(2, output.Split("TransferLimitDuration: 1 ticks").Length - 1);
        }

        [Fact]
        public void StorageTakesAProductItsProtoDoesNotList()
        {
            Game game = openStorage();
            // "Allow All" comes first; without it, Rock, which the proto does not list, would not
            // be offered.
            game.Run("click Allow All");

            Assert.Contains("SingleProductPickerUi \"Rock\"", game.Run("set Stored product Rock"));
            string entities = game.Run("entities");
            Assert.Contains("StoredProduct: Product_Rock", entities);
            // Changing the product forces the output ports to rescan.
            Assert.Contains("OutputPortsRescanForced: True", entities);
        }

        [Fact]
        public void InspectorControlsChangeTheStorage()
        {
            Game game = openStorage();
            game.Run("set Stored product Coal");
            // Puts 300 units into entity #1 before the controls are changed.
            game.Run("fill 1 300");
            game.Run("set Capacity 800");
            game.Run("set Outputs 70");
            game.Run("set BufferSlider Export 20");

            string entities = game.Run("entities");
            Assert.Contains("Capacity: 800", entities);
            Assert.Contains("TransportFromPercent: 70%", entities);
            Assert.Contains("ExportFromPercent: 20%", entities);
            // Clicking Trash marks the button selected and starts cleaning; Quick remove then
            // empties the storage, leaving no product.
            Assert.Contains("ButtonIcon \"Trash\" [selected]", game.Run("click Trash"));
            Assert.Contains("CleaningInProgress: True", game.Run("entities"));
            game.Run("click Quick remove");
            Assert.Contains("StoredProduct: None", game.Run("entities"));
        }

        [Fact]
        public void InspectorsManagerIsHandedTheModsWithoutStoragePlus()
        {
            Game game = openStorage();

            Assert.Contains("InspectorsManager: inspectors taken from Core, Base, Unity.", game.StartOutput);
        }

        [Fact]
        public void ImportAndExportThresholdsExcludeEachOtherAndHideTheirSliders()
        {
            Game game = openStorage();
            game.Run("set Stored product Coal");

            game.Run("set Import 40");
            string entities = game.Run("entities");
            Assert.Contains("ImportUntilPercent: 40%", entities);
            // While Import is 40%, Export stays at 100%, which means it is off.
            Assert.Contains("ExportFromPercent: 100%", entities);
            game.Run("set Export 20");
            entities = game.Run("entities");
            // Setting Export to 20% clears Import to 0%, so only one threshold is ever active.
            Assert.Contains("ImportUntilPercent: 0%", entities);
            Assert.Contains("ExportFromPercent: 20%", entities);
            game.Run("set Export 0");
            string ui = game.Run("ui");
            // With Export at 0% the Import slider is hidden; later, Import at 100% hides the
            // Export slider.
            Assert.Contains("BufferSlider [Import] = 0% [hidden]", ui);
            // The trailing newline shows this slider has no "[hidden]" suffix.
            Assert.Contains("BufferSlider [Export] = 0%\n", ui.Replace("\r", ""));
            game.Run("set Import 100");
            ui = game.Run("ui");
            Assert.Contains("BufferSlider [Import] = 100%\n", ui.Replace("\r", ""));
            Assert.Contains("BufferSlider [Export] = 100% [hidden]", ui);
        }

        [Fact]
        public void TypedValuesThatAreNotValidAreRefused()
        {
            Game game = openStorage();
            game.Run("set Stored product Coal");

            // Out-of-range and non-numeric values are refused with a message.
            Assert.Contains("(error: Valid numbers are 0-100.)", game.Run("set Import 150"));
            Assert.Contains("(error: Invalid number.)", game.Run("set Outputs ten"));
            // No message is checked for 150, but the entity dump below shows Outputs still at
            // 100%.
            game.Run("set Outputs 150");
            Assert.Contains("(error: Number must be 0-2147483647)", game.Run("set Capacity -5"));
            string entities = game.Run("entities");
            // After the refused inputs, every value is still at its default.
            Assert.Contains("ImportUntilPercent: 0%", entities);
            Assert.Contains("TransportFromPercent: 100%", entities);
            Assert.Contains("Capacity: 1000", entities);
            Assert.Contains("Toggle [Make Default] = off (tooltip: Make this capacity the default for this Prototype.) [disabled]", game.Run("ui"));
        }

        [Fact]
        public void MakeDefaultWritesTheCapacityIntoTheProto()
        {
            Game game = openStorage();
            game.Run("set Stored product Coal");
            // Make Default is turned on before the capacity change, so the new value is written
            // into the proto.
            game.Run("click Make Default");
            game.Run("set Capacity 600");

            Assert.Contains("Capacity: 600", game.Run("protos StorageLoose"));
            game.Run("build StorageLoose");
            // A second storage built afterwards, #2, starts with the new capacity of 600.
            Assert.Contains("#2 Storage of StorageLoose\n    Prototype: StorageLoose\n    Capacity: 600", game.Run("entities").Replace("\r", ""));
        }

        [Fact]
        public void WithoutAProductTheFieldsAreOffAndThePickerOffersTheUnlockedStorableProducts()
        {
            Game game = openStorage();

            // With no product stored, the capacity field is empty and disabled, so the command
            // reports it as disabled.
            Assert.Equal("TextField [Capacity] =  (tooltip: Adjust the storage capacity of this specific storage by entering a new number in the field.) [disabled] is disabled.",
                game.Run("set Capacity 5").Trim());
            // The picker offers the unlocked products this storage can hold: Coal, IronOre and
            // Sand.
            Assert.Contains("SingleProductPickerUi \"Nothing stored\" = options: Coal, IronOre, Sand\n", game.Run("ui").Replace("\r", ""));
        }
    }
}
