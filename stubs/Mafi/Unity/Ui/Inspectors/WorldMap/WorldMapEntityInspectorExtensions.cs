// Stand-in for the game's world map inspectors (not the game's code): the panels every world map
// entity's inspector ends with; the stand-in's show only their titles.
using Mafi.Core.World;
using Mafi.Core.World.Entities;
using Mafi.Localization;
using Mafi.Unity.Ui.Library.Inspectors;
using Mafi.Unity.UiToolkit.Library;

namespace Mafi.Unity.Ui.Inspectors.WorldMap
{
    public static class WorldMapEntityInspectorExtensions
    {
        public static PanelWithHeader AddRepairPanel<T>(this BaseInspector<T> inspector) where T : WorldMapMine
            => inspector.AddAndReturn(new PanelWithHeader(new LocStrFormatted("Repair")));

        public static PanelWithHeader AddShipOrdersPanel<T>(this BaseInspector<T> inspector, TravelingFleetManager fleetManager) where T : WorldMapMine
            => inspector.AddAndReturn(new PanelWithHeader(new LocStrFormatted("Ship orders")));

        public static PanelWithHeader AddUpgradePanel<T>(this BaseInspector<T> inspector) where T : WorldMapMine
            => inspector.AddAndReturn(new PanelWithHeader(new LocStrFormatted("Upgrade")));
    }
}
