/*
 * Drives the Core host through text commands and checks the output: the contracts tab offers a
 * 12-module ship size and sizes contract amounts by it, and the ladle furnace prototype reports a
 * linear animation with a pause.
 */
using System.Linq;
using GameHost;
using Xunit;
using Assert = Xunit.Assert;

namespace COIExtended.Tests
{
    public class CoreUiTests
    {
        [Fact]
        public void ContractsOfferShipsOfTwelveModulesWithTheEstimateThePatchComputes()
        {
            Game game = Game.Start("Core");
            game.Run("open ContractsTab");

            Assert.Contains("Label \"12 modules\"", game.Run("ui"));
            // The size is chosen before the UI is read again, so the amounts checked below reflect
            // 12 modules.
            game.Run("set Ship size 12 modules");

            // 12 modules of 1000 (500 a module, doubled): 6 export and 6 import.
            Assert.Contains("Contract_Product_Potato_For_Product_Sludge: 6000 Product_Sludge for 6000 Product_Potato", game.Run("ui"));
        }

        [Fact]
        public void MachinesBuiltAfterThePatchPauseLinearly()
        {
            Game game = Game.Start("Core");

            // ExtraFurnacesData asks the ladle furnace's animation to run forward and backward.
            Assert.Contains("AnimationParams: [Linear 150 ticks, pause at 93 ticks]", game.Run("protos LadleFurnace"));
        }
    }
}
