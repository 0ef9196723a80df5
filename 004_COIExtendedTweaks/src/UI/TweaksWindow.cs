/*
 * Builds the "Tweaks Extended" window, a movable and pinnable window whose body is a tab container
 * with gameplay, train, paint-mode and logistics tabs. The constructor receives a long list of
 * game managers and controllers, keeps most of them as fields, and forwards to each tab only what
 * it needs: the gameplay tab gets camera, designation, weather, vehicle and zone services, while
 * the paint tab gets just the entities manager. The nested Controller ties the window into input
 * handling by registering an F9 global shortcut and adding itself to the UI root, and Open
 * activates the window.
 */
using Mafi;
using Mafi.Base;
using Mafi.Core;
using Mafi.Core.Buildings.Cargo.Modules;
using Mafi.Core.Buildings.Forestry;
using Mafi.Core.Buildings.Offices;
using Mafi.Core.Buildings.Settlements;
using Mafi.Core.Entities;
using Mafi.Core.Environment;
using Mafi.Core.Factory.ComputingPower;
using Mafi.Core.Factory.ElectricPower;
using Mafi.Core.MessageNotifications;
using Mafi.Core.Population;
using Mafi.Core.PropertiesDb;
using Mafi.Core.Prototypes;
using Mafi.Core.Research;
using Mafi.Core.Simulation;
using Mafi.Core.Terrain;
using Mafi.Core.Terrain.Designation;
using Mafi.Core.Terrain.Physics;
using Mafi.Core.Terrain.Trees;
using Mafi.Core.Vehicles;
using Mafi.Core.World;
using Mafi.Localization;
using Mafi.Unity;
using Mafi.Unity.InputControl;
using Mafi.Unity.Ui;
using Mafi.Unity.Ui.Controllers;
using Mafi.Unity.Ui.Library;
using Mafi.Unity.UiToolkit.Component;
using Mafi.Unity.UiToolkit.Library;
using COIExtended.Tweaks.UI.Tabs;
using Mafi.Unity.Camera;
using Mafi.Unity.Weather;
using Mafi.Core.Maintenance;
using Mafi.Core.Economy;
using Mafi.Core.Products;
using Mafi.Core.Input;
using Mafi.Core.Utils;
using UnityEngine;

namespace COIExtended.Tweaks.UI;

/// <summary>
/// All layout is built once in the constructor; nothing in this class rebuilds it afterwards.
/// </summary>
public class TweaksWindow : Window
{

    /// <summary>
    /// The container that Body receives at the end of the constructor, holding the four tabs
    /// created there.
    /// </summary>
    private readonly TabContainer m_tabContainer;
    /// <summary>
    /// Tab instances are kept as fields so the same objects handed to the tab container stay
    /// reachable from the window.
    /// </summary>
    private readonly GameplayTweakTab m_gameplayTab;
    private readonly TrainsTweakTab m_trainsTab;
    private readonly PaintModeTab m_paintModeTab;
    private readonly LogisticsNavigationTweakTab m_logisticsNavigationTab;

    /// <summary>
    /// Services injected through the constructor and stored unchanged; apart from m_context, the
    /// tabs get their references straight from the constructor parameters rather than from these
    /// fields.
    /// </summary>
    private readonly UiContext m_context;
    private readonly SettlementsManager m_settlementsManager;
    private readonly ElectricityManager m_electricityManager;
    private readonly UpointsManager m_upointsManager;
    private readonly VehiclesManager m_vehiclesManager;
    private readonly ProtosDb m_protosDb;
    private readonly WeatherManager m_weatherManager;
    private readonly ComputingManager m_computeManager;
    private readonly TerrainDumpingManager m_terrainDumpingManager;
    private readonly TerrainMiningManager m_terrainMiningManager;
    private readonly TreesManager m_treesManager;
    private readonly ITerrainPhysicsSimulator m_terrainPhysicsSimulator;
    private readonly ForestryTowersManager m_forestryTowersManager;
    private readonly ResearchManager m_researchManager;
    private readonly IMessageNotificationsManager m_notificationsManager;
    private readonly IInstaBuildManager m_instaBuildManager;
    private readonly MaintenanceManager m_maintenanceManager;
    private readonly IPropertiesDb m_propertiesDb;
    private readonly GroundWaterManager m_groundWaterManager;
    private readonly VirtualResourceManager m_virtualResourceManager;
    private readonly FogController m_fogController;
    private readonly TravelingFleetManager m_fleetManager;
    private readonly IInputScheduler m_inputScheduler;
    private readonly WorldMapManager m_mapManager;
    private readonly WeatherController m_weatherController;
    private readonly ProductsManager m_productsManager;
    private readonly EntitiesManager m_entitiesManager;
    private readonly CargoDepotManager m_cargoDepotManager;
    private readonly IAssetTransactionManager m_assetTransactionManager;
    private readonly UnlockedProtosDb m_unlockedProtosDb;
    private readonly SimLoopEvents m_simLoopEvents;
    private readonly TerrainManager m_terrainManager;
    private readonly VehiclesReplacer m_vehiclesReplacer;
    private readonly LogisticsZonesManager m_zonesManager;
    public TweaksWindow(
        UiContext context, SettlementsManager settlementsManager, ElectricityManager electricityManager,
        UpointsManager upointsManager, VehiclesManager vehiclesManager, ProtosDb protosDb,
        WeatherManager weatherManager, ComputingManager computeManager,
        TerrainDumpingManager terrainDumpingManager, TerrainMiningManager terrainMiningManager,
        TreesManager treesManager, ITerrainPhysicsSimulator terrainPhysicsSimulator, ForestryTowersManager forestryTowersManager, ResearchManager researchManager,
        IMessageNotificationsManager notificationsManager, IInstaBuildManager instaBuildManager,
        MaintenanceManager maintenanceManager,
        IPropertiesDb propertiesDb,
        GroundWaterManager groundWaterManager, VirtualResourceManager virtualResourceManager,
        FogController fogController, TravelingFleetManager fleetManager, IInputScheduler inputScheduler,
        WorldMapManager mapManager, WeatherController weatherController, ProductsManager productsManager,
        SurfaceDesignationController surfaceDesignationController, EntitiesManager entitiesManager,
        CargoDepotManager cargoDepotManager, IAssetTransactionManager assetTransactionManager,
        UnlockedProtosDb unlockedProtosDb, SimLoopEvents simLoopEvents, ShortcutsManager shortcutsManager, TerrainManager terrainManager,
        OfficeBuildingsManager officeManager, CameraController cameraController,
        TreeHarvestingDesignatorController treeController, VehiclesReplacer vehiclesReplacer, LogisticsZonesManager zonesManager)
        : base(new LocStrFormatted("Tweaks Extended"))
    {
        m_context = context;
        m_settlementsManager = settlementsManager;
        m_electricityManager = electricityManager;
        m_upointsManager = upointsManager;
        m_vehiclesManager = vehiclesManager;
        m_protosDb = protosDb;
        m_weatherManager = weatherManager;
        m_computeManager = computeManager;
        m_terrainDumpingManager = terrainDumpingManager;
        m_terrainMiningManager = terrainMiningManager;
        m_treesManager = treesManager;
        m_terrainPhysicsSimulator = terrainPhysicsSimulator;
        m_forestryTowersManager = forestryTowersManager;
        m_researchManager = researchManager;
        m_notificationsManager = notificationsManager;
        m_instaBuildManager = instaBuildManager;
        m_maintenanceManager = maintenanceManager;
        m_propertiesDb = propertiesDb;
        m_groundWaterManager = groundWaterManager;
        m_virtualResourceManager = virtualResourceManager;
        m_fogController = fogController;
        m_fleetManager = fleetManager;
        m_inputScheduler = inputScheduler;
        m_mapManager = mapManager;
        m_weatherController = weatherController;
        m_productsManager = productsManager;
        m_entitiesManager = entitiesManager;
        m_cargoDepotManager = cargoDepotManager;
        m_assetTransactionManager = assetTransactionManager;
        m_unlockedProtosDb = unlockedProtosDb;
        m_simLoopEvents = simLoopEvents;
        m_terrainManager = terrainManager;
        m_vehiclesReplacer = vehiclesReplacer;
        m_zonesManager = zonesManager;
        // The gameplay tab receives the largest set of services; cameraController,
        // surfaceDesignationController and treeController reach it only here and are not stored on
        // the window.
        m_gameplayTab = new GameplayTweakTab(
            m_context,
            cameraController,
            surfaceDesignationController,
            fogController,
            weatherController,
            vehiclesManager,
            protosDb,
            inputScheduler,
            treeController,
            vehiclesReplacer,
            zonesManager
        );

        // The train and logistics tabs take no constructor arguments, and the paint tab needs only
        // the entities manager.
        m_trainsTab = new TrainsTweakTab();
        m_paintModeTab = new PaintModeTab(entitiesManager);
        m_logisticsNavigationTab = new LogisticsNavigationTweakTab();
        // Built in a local and assigned to the readonly field once filled; each Add takes an icon
        // asset path, a tab label and the tab component, and tabs are added in gameplay, trains,
        // paint, logistics order.
        TabContainer tabContainer = new TabContainer();
        tabContainer.Add(
                "Assets/Unity/UserInterface/WorldMap/Treasure.svg",  // Gameplay icon
                new Mafi.Localization.LocStrFormatted("Gameplay & Presets"),
                m_gameplayTab
            );
        tabContainer.Add(
                "Assets/Unity/UserInterface/Trains/TrainFront.svg", // Trains icon
                new Mafi.Localization.LocStrFormatted("Train Tweaks"),
                m_trainsTab
            );
        tabContainer.Add(
                "Assets/Unity/UserInterface/Toolbar/PaintBrush.svg", // Terrain icon
                new Mafi.Localization.LocStrFormatted("Paint Mode"),
                m_paintModeTab
            );
        // The logistics navigation tab is added under the label "Coming Soon".
        tabContainer.Add(
                "Assets/Unity/UserInterface/Toolbar/AllCategory.svg", // Logistics icon
                new Mafi.Localization.LocStrFormatted("Coming Soon"),
                m_logisticsNavigationTab
            );
        m_tabContainer = tabContainer;

        // Sets a width of 25 percent and a height of 700 px, then turns on moving and pinning.
        WindowSize(25.Percent(), 700.px());
        MakeMovable();
        EnablePinning();
        // Resolves the text shown as the window's shortcut hint for the "Tweaks Window" shortcut;
        // the lambda supplies the default binding (F9, just pressed, main-menu category), which
        // matches the binding the Controller registers, so changing one without the other would
        // make the hint name a different key from the one that opens the window.
        string text = shortcutsManager.ResolveShortcutToString(
            "Tweaks Window",
            (ShortcutsManager _) => KeyBindings.FromKey(KbCategory.MainMenu, ShortcutMode.JustPressed, KeyCode.F9)
        );
        Title("Tweaks Extended".AsLoc());
        ShortcutToShow(text);
        // The tab container is the content placed in the window body, after size, title and
        // shortcut hint are set.
        Body.Add(m_tabContainer);
    }

    /// <summary>
    /// Registered as a global dependency under all its types, which is how HudManager can take
    /// TweaksWindow.Controller as a constructor parameter.
    /// </summary>
    [GlobalDependency(RegistrationMode.AsEverything)]
    public class Controller : WindowController<TweaksWindow>, IHotReloadUi
    {

        /// <summary>
        /// Stored from the constructor; the registration below goes through the controller
        /// context's input manager, not this field.
        /// </summary>
        private readonly ShortcutsManager m_shortcutsManager;
        /// <summary>
        /// Passes ControllerConfig.Menu to the base WindowController, which decides how this
        /// controller behaves when activated.
        /// </summary>
        public Controller(ControllerContext controllerContext, ShortcutsManager shortcutsManager) : base(controllerContext, ControllerConfig.Menu)
        {
            m_shortcutsManager = shortcutsManager;
            // Registers the F9 binding as a global shortcut that triggers this controller; it must
            // stay in step with the default binding used for the window's shortcut hint.
            controllerContext.InputManager.RegisterGlobalShortcut(
                (ShortcutsManager _) => KeyBindings.FromKey(KbCategory.MainMenu, ShortcutMode.JustPressed, KeyCode.F9),
                this);
            // Adds the controller to the UI root's dependencies so the root knows about it
            // alongside its other UI parts.
            controllerContext.UiRoot.AddDependency(this);
        }

        /// <summary>
        /// Activates this controller through the base class; HudManager instead toggles the same
        /// controller through the input manager.
        /// </summary>
        public void Open()
        {
            ActivateSelf();
        }

        public void DisposeForHotReload() { }
    }
}
