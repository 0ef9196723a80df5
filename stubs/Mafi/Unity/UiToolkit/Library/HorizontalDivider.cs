// Stand-in for the engine's UI toolkit (not its code): a line between two rows.
using Mafi.Unity.UiToolkit.Component;

namespace Mafi.Unity.UiToolkit.Library
{
    public class HorizontalDivider : UiComponent
    {
    }
}
