// Stand-in for the game's toolbar tools (not the game's code).
using System;
using Mafi.Unity.InputControl;

namespace Mafi.Unity.UiStatic.Toolbar
{
    public interface IToolbarItemController : IUnityInputController
    {
        ControllerConfig Config { get; }
        bool IsVisible { get; }
        bool DeactivateShortcutsIfNotVisible { get; }
        event Action<IToolbarItemController> VisibilityChanged;
    }
}
