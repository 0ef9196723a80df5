// Stand-in for the engine's UI toolkit (not its code): the inner look of a row or column.
namespace Mafi.Unity.UiToolkit.Library
{
    public enum Inner
    {
        None,
    }
}
