// Stand-in for the engine's UI toolkit (not its code): a panel of components one below the other.
namespace Mafi.Unity.UiToolkit.Library
{
    public class Panel : Column
    {
    }
}
