// Stand-in for the game's UI (not the game's code): a logistics zone's badge, shown by its name.
using Mafi.Core.Vehicles;
using Mafi.Unity.UiToolkit.Component;

namespace Mafi.Unity.Ui.Library
{
    public class ZoneBadgeCompact : UiComponent
    {
        public ZoneBadgeCompact Value(LogisticsZone zone)
        {
            DisplayText = zone?.Name;
            return this;
        }
    }
}
