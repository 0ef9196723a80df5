// Stand-in for the engine's UI toolkit (not its code): a value shown in a box.
using Mafi.Localization;
using Mafi.Unity.UiToolkit.Component;

namespace Mafi.Unity.UiToolkit.Library
{
    public class Display : UiComponent
    {
        public Display Value(LocStrFormatted text)
        {
            DisplayText = text.Value;
            return this;
        }

        public Display Value(int value) => Value(new LocStrFormatted(value.ToString()));
        public Display Value(PartialQuantity value) => Value(new LocStrFormatted(value.ToString()));

        /// <summary>Shown in the colour of a good state.</summary>
        public Display StatePositive() => this;
    }
}
