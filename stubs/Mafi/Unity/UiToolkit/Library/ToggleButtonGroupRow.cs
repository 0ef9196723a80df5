// Stand-in for the engine's UI toolkit (not its code): a row of buttons of which one is selected.
using Mafi.Unity.UiToolkit.Component;

namespace Mafi.Unity.UiToolkit.Library
{
    public class ToggleButtonGroupRow : Row
    {
    }
}
