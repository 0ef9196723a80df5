// Stand-in for the engine's UI toolkit (not its code): whether a tab's content scrolls.
namespace Mafi.Unity.UiToolkit.Library
{
    public enum Scroll
    {
        None,
        Scrollable,
    }
}
