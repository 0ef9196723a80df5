// Stand-in for the game's battle window (not the game's code).
using Mafi.Localization;
using Mafi.Unity.InputControl;
using Mafi.Unity.UiToolkit.Library;

namespace Mafi.Unity.Ui.World
{
    public class BattleWindow : Window
    {
        public class Controller : WindowController<BattleWindow>
        {
            public Controller(ControllerContext controllerContext) : base(controllerContext) { }
        }

        public BattleWindow() : base(new LocStrFormatted("Battle")) { }
    }
}
