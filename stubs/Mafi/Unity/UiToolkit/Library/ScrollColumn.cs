// Stand-in for the engine's UI toolkit (not its code): a column that scrolls; nothing is scrolled here.
namespace Mafi.Unity.UiToolkit.Library
{
    public class ScrollColumn : Column
    {
    }
}
