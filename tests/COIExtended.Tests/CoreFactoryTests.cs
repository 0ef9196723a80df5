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
            game.Run("set Fish Type A Sardines");
            game.Run("fill 1 10");
            game.Run("tick 600");
            string baited = game.Run("entities");
            Assert.Contains("BaitInputBuffer: 11/200 Product_Sardines", baited);
            Assert.Contains("FishTypeABuffer: 0/150 Product_Sardines", baited);
            Assert.Contains("FishTypeAActualCatchPerMonth: 11.6", baited);

            game.Run("set Bait Usage off");
            game.Run("tick 600");
            string unbaited = game.Run("entities");
            Assert.Contains("CurrentState: LowCatchRate", unbaited);
            Assert.Contains("BaitInputBuffer: 11/200 Product_Sardines", unbaited);
            Assert.Contains("FishTypeABuffer: 7/150 Product_Sardines", unbaited);
        }
    }
}
