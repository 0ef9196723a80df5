// Stand-in for the game's UI (not the game's code): a row of values with a button that picks them; the
// button reads "Select" while the row shows nothing, then "Change".
using System.Linq;
using Mafi.Unity.UiToolkit.Component;
using Mafi.Unity.UiToolkit.Library;

namespace Mafi.Unity.Ui.Library
{
    public class DisplayRowWithButton : UiComponent
    {
        public readonly Row Row = new Row();
        public readonly ButtonText Btn = new ButtonText(new Mafi.Localization.LocStrFormatted("Select"));

        public DisplayRowWithButton(Button.Variant buttonVariant)
        {
            Add(Row, Btn);
            Btn.Observe(() => Row.ChildComponents.Any(c => !string.IsNullOrEmpty(c.DisplayText)))
                .Do(showsValue => Btn.DisplayText = showsValue ? "Change" : "Select");
        }
    }
}
