// Stand-in for the game's UI (not the game's code): the floater of a button that costs unity points.
using Mafi.Localization;
using Mafi.Unity.UiToolkit.Component;

namespace Mafi.Unity.UiToolkit.Library.Tooltips
{
    public class UpointsButtonFloater : UiComponent
    {
        public Upoints CostShown { get; private set; }

        public UpointsButtonFloater Title(LocStrFormatted title)
        {
            DisplayText = title.Value;
            return this;
        }

        public UpointsButtonFloater Cost(Upoints cost)
        {
            CostShown = cost;
            TooltipText = $"{cost} unity";
            return this;
        }
    }
}
