// Stand-in for the engine's UI toolkit (not its code): a heading.
using Mafi.Localization;

namespace Mafi.Unity.UiToolkit.Library
{
    public class Title : Label
    {
        public Title(LocStrFormatted title) : base(title) { }
    }
}
