/*
 * Tests that the ItemSink mod registers its products source and sink under Storages, unlocks both
 * on load and provides a console command.
 */
using GameHost;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace COIExtended.Tests
{
    public class ItemSinkTests
    {
        [Fact]
        public void RegistersSourceAndSinkInStorages()
        {
            Game game = Game.Start("ItemSink");

            string output = game.Run("protos Universal");

            Assert.Contains("Loaded COIExtended-ItemSink v107: 2 protos added.", game.StartOutput);
            Assert.Contains("UniversalProductsSource (UniversalProductsSourceProto) \"Products source\"", output);
            Assert.Contains("UniversalProductsSink (UniversalProductsSinkProto) \"Products sink\"", output);
            Assert.Contains("Assets/Base/Zippers/BalancerMolten.prefab, categories [Storages]", output);
            Assert.Contains("D'>(2)(2)<~A", output);
        }

        [Fact]
        public void BothAreUnlockedWhenTheGameLoads()
        {
            Game game = Game.Start("ItemSink");

            string output = game.Run("protos Universal");

            // Counts occurrences of "\" unlocked": the split length minus one is 2.
            Assert.Equal(2, output.Split("\" unlocked").Length - 1);
        }

        [Fact]
        public void UnlockItemSinkCommandRunsInAnyCase()
        {
            Game game = Game.Start("ItemSink");

            Assert.Contains("UnlockItemSink", game.Run("help"));
            // The command is typed in lower case although help lists it as UnlockItemSink;
            // carriage returns are removed so line endings don't matter.
            Assert.Equal("UnlockItemSink: done.\n", game.Run("unlockitemsink").Replace("\r", ""));
        }
    }
}
