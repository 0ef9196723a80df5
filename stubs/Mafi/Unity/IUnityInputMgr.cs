// Stand-in for the game's input (not the game's code): what the mods ask of the input manager.
using System;
using Mafi.Unity.InputControl;

namespace Mafi.Unity
{
    public interface IUnityInputMgr
    {
        void RegisterGlobalShortcut(Func<ShortcutsManager, KeyBindings> shortcut, IUnityInputController controller);
        void ActivateNewController(IUnityInputController controller);
        void DeactivateController(IUnityInputController controller);
        void ToggleController(IUnityInputController controller);
    }
}
