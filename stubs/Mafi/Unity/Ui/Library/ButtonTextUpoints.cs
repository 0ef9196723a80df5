// Stand-in for the game's UI (not the game's code): a button with a text and a cost in unity points.
using Mafi.Localization;
using Mafi.Unity.UiToolkit.Library;

namespace Mafi.Unity.Ui.Library
{
    public class ButtonTextUpoints : Button
    {
        private Upoints m_cost;

        public ButtonTextUpoints(LocStrFormatted text)
        {
            DisplayText = text.Value;
        }

        public override string DisplayValue => m_cost.ToString();

        public ButtonTextUpoints Compact() => this;

        public void SetCost(Upoints cost) => m_cost = cost;
    }
}
