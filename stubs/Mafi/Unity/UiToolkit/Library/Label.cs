// Stand-in for the engine's UI toolkit (not its code): a text.
using Mafi.Localization;
using Mafi.Unity.UiToolkit.Component;

namespace Mafi.Unity.UiToolkit.Library
{
    public class Label : UiComponent, IComponentWithText
    {
        public Label(LocStrFormatted text = default)
        {
            DisplayText = text.Value;
        }

        /// <summary>Where the info icon of a label with a tooltip sits.</summary>
        public enum InfoIconPos
        {
            Next,
            Left,
            After,
        }

        public void SetValue(LocStrFormatted text) => DisplayText = text.Value;

        public Label Value(LocStrFormatted text)
        {
            DisplayText = text.Value;
            return this;
        }

        public Label Value(int value) => Value(new LocStrFormatted(value.ToString()));
        public Label Value(Percent value) => Value(new LocStrFormatted(value.ToString()));
        public Label Value(PartialQuantity value) => Value(new LocStrFormatted(value.ToString()));

        public Label InfoIconPosition(InfoIconPos position) => this;
    }
}
