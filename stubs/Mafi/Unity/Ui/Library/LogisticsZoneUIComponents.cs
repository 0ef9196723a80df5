// Stand-in for the game's UI (not the game's code): how a logistics zone is shown in a dropdown.
using Mafi.Core.Vehicles;
using Mafi.Localization;
using Mafi.Unity.UiToolkit.Component;
using Mafi.Unity.UiToolkit.Library;

namespace Mafi.Unity.Ui.Library
{
    public static class LogisticsZoneUIComponents
    {
        public static UiComponent CompactDropdownOption(LogisticsZone zone, int index, bool isInDropdown) => new Label(new LocStrFormatted(zone.Name));
    }
}
