// Stand-in for the engine's UI toolkit (not its code): a window with a title; the host shows it as a tree.
using Mafi.Localization;

namespace Mafi.Unity.UiToolkit.Library
{
    public class Window : Column
    {
        public Window(LocStrFormatted title)
        {
            DisplayText = title.Value;
        }
    }
}
