using System.IO;
using GameHost;
using Xunit;

namespace COIExtended.Tests
{
    public class LogisticsTests
    {
        [Fact]
        public void TickPassesADayEveryTwentyStepsAndLoadRestoresTheSavedStep()
        {
            Game game = Game.Start("ItemSink");
            string file = Path.GetTempFileName();

            Assert.Equal("Step 19, day 0.\n", game.Run("tick 19").Replace("\r", ""));
            Assert.Equal("Step 41, day 2.\n", game.Run("tick 22").Replace("\r", ""));
            game.Run("save " + file);
            game.Run("tick 100");
            string loaded = game.Run("load " + file);

            Assert.Contains("step 41, day 2.", loaded);
            Assert.Equal("Step 60, day 3.\n", game.Run("tick 19").Replace("\r", ""));
        }
    }
}
