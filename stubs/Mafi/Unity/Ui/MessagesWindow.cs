// Stand-in for the game's messages window (not the game's code).
using Mafi.Localization;
using Mafi.Unity.InputControl;
using Mafi.Unity.UiToolkit.Library;

namespace Mafi.Unity.Ui
{
    public class MessagesWindow : Window
    {
        public class Controller : WindowController<MessagesWindow>
        {
            public Controller(ControllerContext controllerContext) : base(controllerContext) { }
        }

        public MessagesWindow() : base(new LocStrFormatted("Messages")) { }
    }
}
