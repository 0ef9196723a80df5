// Stand-in for the game's input (not the game's code): what a controller is built with.
using Mafi.Unity.Ui;

namespace Mafi.Unity.InputControl
{
    public class ControllerContext
    {
        public readonly IUnityInputMgr InputManager;
        public readonly UiRoot UiRoot;
        public readonly DependencyResolver Resolver;

        public ControllerContext(IUnityInputMgr inputManager, UiRoot uiRoot, DependencyResolver resolver)
        {
            InputManager = inputManager;
            UiRoot = uiRoot;
            Resolver = resolver;
        }
    }
}
