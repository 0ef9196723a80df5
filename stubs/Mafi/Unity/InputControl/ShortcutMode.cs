// Stand-in for the game's input (not the game's code): when a shortcut counts as pressed.
namespace Mafi.Unity.InputControl
{
    public enum ShortcutMode
    {
        Default,
        JustPressed,
    }
}
