/*
 * Builds a settings tab with gameplay toggles and a vehicle section. Each toggle takes its
 * starting state from a static TweakFlags field and writes the new value back when it changes.
 * Most toggles also push the change straight into a game controller, often by reflection on
 * private members. The constructor stores the controllers and managers in readonly fields, adds
 * the toggle section and then a VehicleReplacerColumn. BuildMassVehicleUpgraderSection assembles a
 * quantity field, an All checkbox, two linked dropdowns and a button that schedules one
 * replacement command per chosen vehicle.
 */
using System;
using System.Linq;
using COIExtended.Tweaks.Extensions;
using COIExtended.Tweaks.UI.Components;
using Mafi;
using Mafi.Base.Helpers;
using Mafi.Collections;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core;
using Mafi.Core.Entities.Dynamic;
using Mafi.Core.Input;
using Mafi.Core.Prototypes;
using Mafi.Core.Vehicles;
using Mafi.Core.Vehicles.Commands;
using Mafi.Core.Vehicles.Excavators;
using Mafi.Core.Vehicles.Trucks;
using Mafi.Core.Vehicles.TreeHarvesters;
using Mafi.Core.Vehicles.TreePlanters;
using Mafi.Core.World;
using Mafi.Localization;
using Mafi.Unity;
using Mafi.Unity.Camera;
using Mafi.Unity.InputControl.AreaTool;
using Mafi.Unity.Ui;
using Mafi.Unity.Ui.Controllers;
using Mafi.Unity.Ui.Controllers.Designations;
using Mafi.Unity.Ui.Library;
using Mafi.Unity.UiToolkit.Component;
using Mafi.Unity.UiToolkit.Library;
using Mafi.Unity.UiToolkit.View;
using Mafi.Unity.Weather;
using UnityEngine;

namespace COIExtended.Tweaks.UI.Tabs
{
    /// <summary>
    /// All layout happens once in the constructor. The toggle handlers are closures over the stored
    /// fields and over constructor parameters such as forestryController, which is kept in no
    /// field.
    /// </summary>
    public class GameplayTweakTab : TweakTab
    {
        public GameplayTweakTab(UiContext context, CameraController cameraController, SurfaceDesignationController surfaceDesignationController, FogController fogController, WeatherController weatherController, VehiclesManager vehiclesManager, ProtosDb protosDb, IInputScheduler inputScheduler, TreeHarvestingDesignatorController forestryController, VehiclesReplacer vehiclesReplacer, LogisticsZonesManager zonesManager)
        {
            this.m_context = context;
            this.m_cameraController = cameraController;
            this.m_surfaceDesignationController = surfaceDesignationController;
            this.m_fogController = fogController;
            this.m_weatherController = weatherController;
            this.m_vehiclesManager = vehiclesManager;
            this.m_protosDb = protosDb;
            this.m_inputScheduler = inputScheduler;
            this.m_vehiclesReplacer = vehiclesReplacer;
            this.m_zonesManager = zonesManager;
            // The section holds three rows, each with two labelled toggles separated by a vertical
            // divider.
            this.Add<TweakTab>(ExtendedUIExtensions.StartNewSection("Gameplay Tweaks".AsLoc(), new UiComponent[3]
            {
                ExtendedUIExtensions.StartNewRow(new UiComponent[3]
                {
                    TooltipExtensions.Tooltip<Toggle>(UiComponentWithTextExtensions.Label<Toggle>(ExtendedUIExtensions.NewTweakToggle(), "Free Camera".AsLoc()), Loc.Str("Tweaks_FreeCameraTooltip", "Enable to remove camera restrictions, allowing free movement through terrain and objects.", "Added by COI:E Tweaks Mod")).Value(TweakFlags.FreeCameraEnabled).OnValueChanged(on =>
                    {
                        // The flag is written before the controller check, so the setting is
                        // recorded even when no camera controller was supplied.
                        TweakFlags.FreeCameraEnabled = on;
                        // Apply immediately
                        if (m_cameraController != null)
                        {
                            // Turning the option on or off sets the private terrain-clip override
                            // to the same value. ReleaseDamping is called only when enabling, so
                            // disabling only restores the clip check.
                            m_cameraController.UniversalSetPrivateProperty("m_skipTerrainClipCheckOverride", on);
                            if (on)
                            {
                                m_cameraController.Call("ReleaseDamping");
                            }
                        }
                    }),
                    new VerticalDivider(),
                    TooltipExtensions.Tooltip<Toggle>(UiComponentWithTextExtensions.Label<Toggle>(ExtendedUIExtensions.NewTweakToggle(), "Unlimited Designations".AsLoc()), Loc.Str("Tweaks_UnlimitedMiningAreaTooltip", "Enable to remove size restrictions on terrain designations, allowing arbitrarily large areas.  (May require a restart to fully disable)", "Added by COI:E Tweaks Mod")).Value(TweakFlags.UnlimitedMiningArea).OnValueChanged(on =>
                    {
                        // The flag is set outside the try block, so it keeps the new value even if
                        // reflection throws. An InvalidOperationException is caught and ignored,
                        // and any limits already written before the throw stay as written.
                        TweakFlags.UnlimitedMiningArea = on;
                        // Enabled, every limit becomes int.MaxValue. Disabled, the add limits go
                        // back to 127 tiles and the remove limits to 191 tiles.
                        try 
                        {
                            // Set static fields through reflection
                            ReflectionExtensions.SetPrivateStaticVariable(typeof (TerrainDesignationController), "MAX_AREA_SIZE_ADD", on ? new RelTile1i(int.MaxValue) : new RelTile1i(127));
                            ReflectionExtensions.SetPrivateStaticVariable(typeof (TerrainDesignationController), "MAX_AREA_SIZE_REMOVE", on ? new RelTile1i(int.MaxValue) : new RelTile1i(191));
                            ReflectionExtensions.SetPrivateStaticVariable(typeof (SurfaceDesignationController), "MAX_AREA_SIZE_ADD", on ? new RelTile1i(int.MaxValue) : new RelTile1i(127));
                            ReflectionExtensions.SetPrivateStaticVariable(typeof (SurfaceDesignationController), "MAX_AREA_SIZE_REMOVE", on ? new RelTile1i(int.MaxValue) : new RelTile1i(191));
                            // The tree-harvesting designator has a single edge-size limit,
                            // restored to 191 when the option is off.
                            ReflectionExtensions.SetPrivateStaticVariable(typeof(TreeHarvestingDesignatorController), "MAX_AREA_EDGE_SIZE", on ? new RelTile1i(int.MaxValue) : new RelTile1i(191));
                            // Set private instance field using universal reflection
                            AreaSelectionTool areaSelectionTool = forestryController.UniversalGetPrivateProperty<AreaSelectionTool>("m_areaSelectionTool");
                            // Only the selection tool held by this forestry controller is changed.
                            // If the private read returns null, this step is skipped.
                            if (areaSelectionTool != null)
                            {
                                areaSelectionTool.UniversalSetPrivateProperty("MaxEdgeSize", new RelTile1i(int.MaxValue));
                            }
                        }
                        catch (InvalidOperationException){}
                    })
                }),
                ExtendedUIExtensions.StartNewRow(new UiComponent[3]
                {
                    TooltipExtensions.Tooltip<Toggle>(UiComponentWithTextExtensions.Label<Toggle>(ExtendedUIExtensions.NewTweakToggle(), "Unlimited Tower Area".AsLoc()), Loc.Str("Tweaks_UnlimitedTowerAreaTooltip", "Enable to remove size restrictions on tower designations, allowing arbitrarily large areas.", "Added by COI:E Tweaks Mod")).Value(TweakFlags.UnlimitedTowerArea).OnValueChanged(on => TweakFlags.UnlimitedTowerArea = on),
                    new VerticalDivider(),
                    TooltipExtensions.Tooltip<Toggle>(UiComponentWithTextExtensions.Label<Toggle>(ExtendedUIExtensions.NewTweakToggle(), "Disable Clouds".AsLoc()), Loc.Str("Cheats_DisableCloudsTooltip", "When this setting is enabled, clouds will no longer render in the game.", "Added by COI:E Tweaks Mod")).Value(TweakFlags.DisableCloudRendering).OnValueChanged(on =>
                    {
                        TweakFlags.DisableCloudRendering = on;
                        // The flag means "disabled", so the controller receives the inverted
                        // value: on = true turns clouds off.
                        m_weatherController.SetCloudsEnabled(!on);
                    })
                }),
                ExtendedUIExtensions.StartNewRow(new UiComponent[3]
                {
                    TooltipExtensions.Tooltip<Toggle>(UiComponentWithTextExtensions.Label<Toggle>(ExtendedUIExtensions.NewTweakToggle(), "Disable Fog".AsLoc()), Loc.Str("Cheats_FogEnabledTooltip", "When this setting is enabled, fog will no longer render in the game.", "Added by COI:E Tweaks Mod")).Value(TweakFlags.DisableFogRendering).OnValueChanged(on =>
                    {
                        // Same inversion as the clouds toggle: checking "Disable Fog" passes false
                        // as the rendering state.
                        TweakFlags.DisableFogRendering = on;
                        // SetFogRenderingState is not public; call it via reflection.
                        m_fogController.Call("SetFogRenderingState", !on);
                    }),
                    new VerticalDivider(),
                    TooltipExtensions.Tooltip<Toggle>(UiComponentWithTextExtensions.Label<Toggle>(ExtendedUIExtensions.NewTweakToggle(), "Disable Weather".AsLoc()), Loc.Str("Cheats_WeatherRenderingTooltip", "When this setting is enabled, weather will no longer render in the game. This only affects the visibility of weather, it does not change the simulation.", "Added by COI:E Tweaks Mod")).Value(TweakFlags.DisableWeatherRendering).OnValueChanged(on =>
                    {
                        TweakFlags.DisableWeatherRendering = on;
                        // This changes only the visibility of weather effects, not the weather
                        // simulation.
                        m_weatherController.SetWeatherEffectsVisibility(!on);
                    })
                })
            }));

            // --- Vehicle Replacer Vertical Column ---
            var vehicleReplacerColumn = new VehicleReplacerColumn(m_context, m_vehiclesManager, m_vehiclesReplacer, m_zonesManager);
            // The column is added after the toggle section, so it follows it in the tab's layout.
            Add(vehicleReplacerColumn);
        }

        /// <summary>
        /// Returns the components for a bulk upgrade panel in display order: the quantity row, the
        /// current-type row, the target-type row, then the button. The controls reference each
        /// other through closures, so they must all be created before any handler can run.
        /// </summary>
        private UiComponent[] BuildMassVehicleUpgraderSection()
        {
            // Components are collected here in the order they should appear and converted to an
            // array at the end.
            var sectionComponents = new Lyst<UiComponent>();

            // 1. Create the full list of available protos ONCE.
            var vehicleProtos = (m_protosDb.All<DrivingEntityProto>().Where(p =>
                p is TruckProto || 
                p is ExcavatorProto || 
                p is TreeHarvesterProto || 
                p is TreePlanterProto
            )).OrderBy(p => p.Id.ToString()).ToImmutableArray();

            // Add new row for quantity and All checkbox (side by side)
            var quantityField = ExtendedUIExtensions.NewTweakTextField();
            // The field starts at "0". Typing only updates the error mark: "12" clears it, while
            // "-3" or "abc" sets it. "0" passes this check but is rejected when the button is
            // clicked, which requires a quantity above zero.
            quantityField.Label("Quantity".AsLoc()).Tooltip(Loc.Str("Cheats_VehicleUpgradeQuantityTooltip", "Enter the number of vehicles to upgrade or check 'All' to upgrade all vehicles of the selected type.", "Added by COI:E Tweaks Mod")).Text("0").OnValueChanged(newValue =>
            {
                if (int.TryParse(newValue, out int q) && q >= 0)
                    quantityField.MarkAsError(false);
                else
                    quantityField.MarkAsError(true, "Invalid quantity".AsLoc());
            }, false);

            var divider = new VerticalDivider();

            var allCheckbox = ExtendedUIExtensions.NewTweakToggle().Label("All".AsLoc()).Tooltip(Loc.Str("Cheats_VehicleUpgradeAllTooltip", "Check to upgrade all vehicles of the selected type.", "Added by COI:E Tweaks Mod")).Value(false).OnValueChanged(on =>
            {
                // With All checked, the quantity comes from the owned count, so the text field is
                // disabled to show it is ignored.
                quantityField.Enabled(!on);
            });

            // Row 2: Target Vehicle Type
            var targetVehicleDropdown = new Dropdown<DrivingEntityProto>(
                optionFactory: (proto, isCurrent, isHovered) => {
                    // Each option shows icon, name and owned count, for example "Truck (12)",
                    // followed by the fuel product icon. A null proto is labelled "None".
                    var row = new Row(2.pt());
                    row.Add(new Icon(proto));
                    row.Add(new Mafi.Unity.UiToolkit.Library.Label(string.Format("{0} ({1})", proto?.Strings.Name.ToString() ?? "None", m_vehiclesManager.GetStats(proto, ulong.MaxValue).Owned).AsLoc()));
                    row.Add(new Icon((proto != null) ? proto.FuelTankProto.Value?.Product.IconPath : ""));
                    return row;
                }
            ).SetOptions(ImmutableArray<DrivingEntityProto>.Empty);
            // Both dropdowns use the same fixed width so the two type rows line up.
            targetVehicleDropdown.MinWidth(69.Percent()).MaxWidth(69.Percent());

            // The current-type dropdown offers every truck, excavator, tree harvester and tree
            // planter proto, sorted by the string form of its id.
            var currentVehicleDropdown = new Dropdown<DrivingEntityProto>(
                optionFactory: (proto, isCurrent, isHovered) => {
                    var row = new Row(2.pt());
                    row.Add(new Icon(proto));
                    row.Add(new Mafi.Unity.UiToolkit.Library.Label(string.Format("{0} ({1})", proto?.Strings.Name.ToString() ?? "None", m_vehiclesManager.GetStats(proto, ulong.MaxValue).Owned).AsLoc()));
                    row.Add(new Icon((proto != null) ? proto.FuelTankProto.Value?.Product.IconPath : ""));
                    return row;
                }
            ).SetOptions(vehicleProtos).OnValueChanged((selectedProto, _) =>
            {
                // Choosing a current type rebuilds the target list. It keeps only other protos
                // that the vehicles manager allows as upgrades from the selection. If none
                // qualify, the list is empty.
                var filteredOptions = vehicleProtos.Where(p => p != selectedProto && m_vehiclesManager.CanUpgradeVehicle(selectedProto, p))
                    .ToImmutableArray();
                targetVehicleDropdown.SetOptions(filteredOptions);
                // The first allowed target is preselected. When the list is empty this is null,
                // and the button then refuses to run.
                targetVehicleDropdown.SetValue(filteredOptions.FirstOrDefault(), false);
            });
            currentVehicleDropdown.MinWidth(69.Percent()).MaxWidth(69.Percent());

            // 5. The single, core button
            var massUpgradeButton = ExtendedUIExtensions.NewTweakButtonText("Mass Upgrade").Tooltip(Loc.Str("Cheats_MassVehicleUpgradeTooltip", "Upgrade the specified number of vehicles of the selected type to the target type.", "Added by COI:E Tweaks Mod")).OnClick(() =>
            {
                var currentProto = currentVehicleDropdown.SelectedValue;
                var targetProto = targetVehicleDropdown.SelectedValue;
                // This also covers the case where the user never picked a current type, because
                // the dropdown starts with no value.
                if (currentProto == null || targetProto == null)
                {
                    Log.Warning("Mass Vehicle Upgrade: Invalid proto selection.");
                    return;
                }
                int quantity;
                if (allCheckbox.GetValue())
                {
                    // With All checked, the count is the number of owned vehicles of the current
                    // type. If that is 0, the loop below has nothing to do.
                    quantity = m_vehiclesManager.GetStats(currentProto, (ulong.MaxValue)).Owned;
                }
                else if (!int.TryParse(quantityField.GetText(), out quantity) || quantity <= 0)
                {
                    // Both an unparsable entry and a value of 0 or less end the click here without
                    // scheduling anything.
                    quantityField.MarkAsError(true, "Invalid quantity".AsLoc());
                    return;
                }
                // --- Scheduling logic: affect quantity vehicles of currentProto ---
                var currentVehicles = m_vehiclesManager.AllVehicles
                    .Where(v => v.Prototype == currentProto)
                    .Take(quantity)
                    .ToLyst();
                // Take caps the selection at the quantity. If fewer vehicles of that type exist,
                // all of them are used. Vehicles are taken in the manager's enumeration order.
                foreach (var vehicle in currentVehicles)
                {
                    try
                    {
                        // Each vehicle gets its own ReplaceVehicleCmd through the input scheduler,
                        // so replacement happens when the command is processed, not here. If
                        // scheduling one vehicle throws, a warning is logged and the loop
                        // continues with the rest.
                        m_inputScheduler.ScheduleInputCmd(new ReplaceVehicleCmd(vehicle.Id, targetProto.Id));
                        Log.Info($"Mass Vehicle Upgrade: Upgrading vehicle {vehicle.Id} from {currentProto.Id} to {targetProto.Id}");
                    }
                    catch (Exception ex)
                    {
                        Log.Warning($"Mass Vehicle Upgrade: Failed to upgrade vehicle {vehicle.Id}: {ex.Message}");
                    }
                }
            });

            // The row order here sets the panel layout: quantity with All, current type, target
            // type, then the button on its own.
            sectionComponents.Add(ExtendedUIExtensions.StartNewRow(quantityField, divider, allCheckbox));
            sectionComponents.Add(ExtendedUIExtensions.StartNewRow(new Mafi.Unity.UiToolkit.Library.Label("Current Type".AsLoc()), currentVehicleDropdown));
            sectionComponents.Add(ExtendedUIExtensions.StartNewRow(new Mafi.Unity.UiToolkit.Library.Label("Upgrade To".AsLoc()).PaddingRight(7.px()), targetVehicleDropdown));
            sectionComponents.Add(massUpgradeButton);

            // The caller receives a plain array so the components can be passed wherever an array
            // of UiComponent is expected.
            return sectionComponents.ToArray();
        }

        /// <summary>
        /// These controllers and managers are injected through the constructor and captured by the
        /// UI closures, so they stay in use for as long as the tab's components exist.
        /// </summary>
        private readonly UiContext m_context;
        private readonly CameraController m_cameraController;
        private readonly SurfaceDesignationController m_surfaceDesignationController;
        private readonly FogController m_fogController;
        private readonly WeatherController m_weatherController;
        private readonly VehiclesManager m_vehiclesManager;
        private readonly ProtosDb m_protosDb;
        private readonly IInputScheduler m_inputScheduler;
        private readonly VehiclesReplacer m_vehiclesReplacer;
        private readonly LogisticsZonesManager m_zonesManager;
    }
}
