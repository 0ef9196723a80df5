// Stand-in for the game's world map window (not the game's code): a toolbar and the map view, which
// holds a pin for each location. Nothing is drawn: a pin keeps the colour it was given, so the host
// can print it.
using Mafi.Core.Fleet;
using Mafi.Core.World;
using Mafi.Localization;
using Mafi.Unity.InputControl;
using Mafi.Unity.Ui.Library;
using Mafi.Unity.UiToolkit.Component;
using Mafi.Unity.UiToolkit.Library;

namespace Mafi.Unity.Ui.World
{
    public class WorldMapWindow : Window
    {
        public class Controller : WindowController<WorldMapWindow>
        {
            public Controller(ControllerContext controllerContext) : base(controllerContext) { }
        }

        public class MapView : Column
        {
            public class LocationPin : UiComponent
            {
                private ColorRgba m_markerColor;
                private ColorRgba m_markerHoverColor;

                public WorldMapLocation Location { get; }

                public LocationPin(WorldMapLocation location)
                {
                    Location = location;
                    DisplayText = location.Name;
                    Refresh();
                }

                public override string DisplayValue => m_markerColor.ToString();

                public void Refresh() => setLocationColor(Location.State, Location.Enemy.HasValue, Location.Entity.HasValue,
                    Location.Enemy.HasValue && Location.State != WorldMapLocationState.Hidden, Location.Entity.HasValue);

                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                private void setLocationColor(WorldMapLocationState state, bool hasEnemy, bool isOwnedByPlayer, bool isEnemyKnown, bool hasEntity)
                {
                    m_markerColor = hasEnemy && isEnemyKnown ? ColorRgba.Red
                        : isOwnedByPlayer ? ColorRgba.Green
                        : state == WorldMapLocationState.Hidden ? ColorRgba.DarkDarkGray
                        : ColorRgba.White;
                    m_markerHoverColor = m_markerColor;
                    updateScaleAndColor();
                }

                private void updateScaleAndColor() => StateName = m_markerColor.ToString();
            }

            private readonly PanAndZoom m_map = new PanAndZoom();

            public MapView(WorldMap map)
            {
                foreach (WorldMapLocation location in map.Locations)
                    Add(new LocationPin(location));
            }

            /// <summary>The zoom limits the view has, so the host can print them.</summary>
            public override string DisplayValue => $"zoom {m_map.MinZoom:0.####} to {m_map.MaxZoom:0.####}";
        }

        private static Px MAP_CONTENT_PADDING = new Px(250);
        private static UnityEngine.Vector2 MAP_PADDING_POSITION_OFFSET = new UnityEngine.Vector2(250, 250);

        private readonly MapView m_mapView;

        public WorldMapLocation SelectedLocation { get; private set; }

        public WorldMapWindow(UiContext context, DependencyResolver resolver, WorldMapManager mapManager,
            TravelingFleetManager travelingFleetManager, BattleSimulator battleSimulator, BattleWindow.Controller battleController)
            : base(new LocStrFormatted("World map"))
        {
            m_mapView = new MapView(mapManager.Map);
            var toolbar = new Row();
            toolbar.Add(new ButtonIcon("Assets/Unity/UserInterface/General/Home.svg", () => SelectLocation(mapManager.Map.HomeLocation)));
            var main = new Column();
            main.Add(toolbar, m_mapView);
            Body.Add(main);
        }

        public void SelectLocation(WorldMapLocation location) => SelectedLocation = location;
    }
}
