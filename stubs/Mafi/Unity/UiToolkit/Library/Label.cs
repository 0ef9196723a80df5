// Stand-in for the engine's UI toolkit (not its code): a text.
using Mafi.Localization;
using Mafi.Unity.UiToolkit.Component;

namespace Mafi.Unity.UiToolkit.Library
{
    public class Label : UiComponent
    {
        public Label(LocStrFormatted text = default)
        {
            DisplayText = text.Value;
        }

        public Label Value(LocStrFormatted text)
        {
            DisplayText = text.Value;
            return this;
        }
    }
}
