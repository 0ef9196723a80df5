using COIExtended.Core.UserInterface.World;
using HarmonyLib;
using Mafi;
using Mafi.Core.World;
using Mafi.Localization;
using Mafi.Unity.Ui;
using Mafi.Unity.Ui.Library;
using Mafi.Unity.Ui.World;
using Mafi.Unity.UiToolkit.Component;
using Mafi.Unity.UiToolkit.Library;
using System;
using System.Linq;
using UnityEngine;

namespace COIExtended.Core.Harmony.UserInterface
{
    /// <summary>
    /// Harmony patch that modifies the WorldMapWindow's zoom limits and padding
    /// based on the map size to better display large worlds and give more zoom freedom
    /// for smaller worlds. Also adds an entity management button to the window.
    /// </summary>
    [HarmonyPatch]
    [HarmonyPatchCategory("WorldMapViewPatch")]
    public static class WorldMapViewPatch
    {
        // Zoom constraints - now adaptive based on map size
        private const float BASE_MIN_ZOOM = 0.05f; // Minimum zoom for Normal maps (4096x4096)
        /// <summary>
        /// Maximum zoom stays fixed for every map size; only the minimum zoom and the padding
        /// adapt.
        /// </summary>
        private const float BASE_MAX_ZOOM = 3.0f;
        private const float ZOOM_SCROLL_SPEED = 0.2f; // Slower zoom: 0.2f (middle between 0.15 and 0.25)

        // Reference map size for scaling (Normal size is 4096x4096)
        private const int BASE_MAP_SIZE = 4096;

        // Base padding around map content to prevent features from being cut off at edges
        private const int BASE_PADDING = 250;

        /// <summary>
        /// Runs once per window construction, so the reflected static padding fields end up holding
        /// the values for the map that was loaded most recently.
        /// </summary>
        [HarmonyPostfix]
        [HarmonyPatch(typeof(WorldMapWindow), MethodType.Constructor, typeof(Mafi.Unity.Ui.UiContext), typeof(DependencyResolver), typeof(WorldMapManager), typeof(TravelingFleetManager), typeof(Mafi.Core.Fleet.BattleSimulator), typeof(Mafi.Unity.Ui.World.BattleWindow.Controller))]
        public static void WorldMapWindowConstructorPostfix(WorldMapWindow __instance, WorldMapManager mapManager)
        {
            // Every failure in here is logged and swallowed so that an error in the patch never
            // stops the world map window from being built.
            try
            {
                // Calculate adaptive zoom limits based on map size
                // Larger maps get more zoomed out until the minimum, smaller maps get more zoomed in
                Mafi.Vector2i mapDims = mapManager.Map.Size;
                // The larger side drives the scaling, so a non-square map is treated like a square
                // one of its bigger dimension.
                int maxDimension = Mathf.Max(mapDims.X, mapDims.Y);

                // Scale factor: how much larger/smaller than normal (4096)
                float scaleFactor = maxDimension / (float)BASE_MAP_SIZE;

                // Adaptive minimum zoom: scale down the base minimum zoom for larger maps
                // Larger maps need lower minimum zoom to stay within screen bounds
                // Use sqrt to get more gradual, reasonable scaling
                float adaptiveMinZoom = BASE_MIN_ZOOM / Mathf.Sqrt(scaleFactor);

                // Keep max zoom consistent (can always zoom in as much)
                float adaptiveMaxZoom = BASE_MAX_ZOOM;

                // Calculate adaptive padding based on map size
                // Scale padding proportionally to map size - larger maps need more padding
                int adaptivePadding = Mathf.RoundToInt(BASE_PADDING * Mathf.Sqrt(scaleFactor));

                // Get the m_mapView field, then its m_map field
                object mapView = __instance.GetPrivateProperty<object>("m_mapView");
                if (mapView == null)
                {
                    // Without the map view there is nothing to adjust, so the entity list button
                    // is not added either.
                    return;
                }

                PanAndZoom panAndZoom = mapView.GetPrivateField<PanAndZoom>("m_map");
                if (panAndZoom == null)
                {
                    return;
                }

                // With the reference size of 4096 the scale factor is 1, giving a minimum zoom of
                // 0.05 and padding of 250. At 8192 the scale factor is 2, so the minimum zoom is
                // 0.05 / 1.414 ≈ 0.035 and the padding is round(250 × 1.414) = 354. At 2048 the
                // scale factor is 0.5, so the minimum zoom is ≈ 0.071 and the padding is 177.
                panAndZoom.SetPrivateField<float>("m_minZoom", adaptiveMinZoom);
                panAndZoom.SetPrivateField<float>("m_maxZoom", adaptiveMaxZoom);

                // Try to slow down zoom scroll speed if the property exists
                // If not, skip it (the adaptive zoom percentages will help)
                try
                {
                    // A missing member here is not fatal. It falls through to the field name, and
                    // if neither exists the zoom limits above are still applied.
                    panAndZoom.SetPrivateProperty<float>("ZoomScrollSpeed", ZOOM_SCROLL_SPEED);
                }
                catch
                {
                    // Try as a field instead
                    try
                    {
                        panAndZoom.SetPrivateField<float>("m_zoomScrollSpeed", ZOOM_SCROLL_SPEED);
                    }
                    catch
                    {
                        // Skip if neither property nor field exists
                    }
                }

                // Set adaptive padding to prevent features from being cut off at map edges
                // Use try-catch in case the field doesn't exist or is readonly
                try
                {
                    Mafi.Px paddingPx = adaptivePadding.px();
                    // This is a static field shared by every WorldMapWindow, so the value written
                    // here also applies to windows that are already open.
                    ReflectionExtensions.SetPrivateStaticField<Mafi.Px>(typeof(WorldMapWindow), "MAP_CONTENT_PADDING", paddingPx);
                }
                catch (Exception)
                {
                    // If we can't set padding, continue with other patches
                    // This is not critical - zoom changes are more important
                }

                // Set adaptive padding offset to match the content padding
                try
                {
                    // The offset uses the same value on both axes so content stays centred within
                    // the padded area.
                    Vector2 offset = new Vector2(adaptivePadding, adaptivePadding);
                    ReflectionExtensions.SetPrivateStaticField<Vector2>(typeof(WorldMapWindow), "MAP_PADDING_POSITION_OFFSET", offset);
                }
                catch (Exception)
                {
                    // Skip if the field doesn't exist
                }

                // Ensure the current zoom is within bounds (overrides the initial zoom if needed)
                try
                {
                    // The clamp matters when the starting zoom falls below the new minimum, or
                    // above the maximum. Without it the view would open outside the limits just
                    // set.
                    float currentZoom = panAndZoom.GetPrivateField<float>("m_currentZoom");
                    if (currentZoom < adaptiveMinZoom || currentZoom > adaptiveMaxZoom)
                    {
                        float clampedZoom = Mathf.Clamp(currentZoom, adaptiveMinZoom, adaptiveMaxZoom);
                        panAndZoom.SetZoom(clampedZoom);
                    }
                }
                catch (Exception)
                {
                    // If we can't get/set zoom, that's okay
                }

                // Add entity list button
                AddEntityListButton(__instance, mapManager);

                Log.Info($"[COIExtended] WorldMapWindow zoom, padding patch, and entity list button applied successfully");
            }
            catch (Exception ex)
            {
                Log.Error($"[COIExtended] Error in WorldMapViewPatch: {ex.Message}\n{ex.StackTrace}");
            }
        }

        /// <summary>
        /// Adds a button to the WorldMapWindow that opens the entity list.
        /// </summary>
        private static void AddEntityListButton(WorldMapWindow worldMapWindow, WorldMapManager mapManager)
        {
            try
            {
                // Get the window body
                var windowBody = worldMapWindow.Body;
                // An empty body means the layout differs from what this method expects, so the
                // button is skipped rather than placed in the wrong spot.
                if (windowBody == null || windowBody.ChildrenCount == 0)
                {
                    Log.Warning("[COIExtended] Could not find WorldMapWindow body to add entity list button");
                    return;
                }

                // Get the main container (first child of body)
                UiComponent mainContainer = null;
                // Only the first child is taken; the loop just reads a single element from the
                // enumeration.
                foreach (var child in windowBody.AllChildren)
                {
                    mainContainer = child;
                    break;
                }

                if (mainContainer == null)
                {
                    Log.Warning("[COIExtended] Could not find main container in WorldMapWindow");
                    return;
                }

                // Look for existing button row in the container
                Row buttonRow = null;
                // The first Row that contains an icon button counts as the toolbar. Rows with no
                // buttons are skipped.
                foreach (var child in mainContainer.AllChildren)
                {
                    if (child is Row row)
                    {
                        // Check if this row contains buttons (likely the toolbar row)
                        foreach (var rowChild in row.AllChildren)
                        {
                            if (rowChild is ButtonIconText || rowChild is ButtonIcon)
                            {
                                buttonRow = row;
                                break;
                            }
                        }
                        if (buttonRow != null) break;
                    }
                }

                // Create entity list button with filter icon
                // Use Filter.svg like other buttons in the toolbar
                var entityListButton = new ButtonIcon(
                    Button.General,
                    "Assets/Unity/UserInterface/General/Filter.svg"
                );

                // Add tooltip: "Manage World Entities"
                entityListButton.Tooltip("Manage World Entities".AsLoc());

                // Add click handler
                entityListButton.OnClick(() => OpenEntityListWindow(worldMapWindow, mapManager));

                // Add to existing row or create new row
                if (buttonRow != null)
                {
                    buttonRow.Add(entityListButton);
                    Log.Info("[COIExtended] Successfully added entity list button to existing button row");
                }
                else
                {
                    // Create new row if no existing row found
                    var newButtonRow = new Row(2.pt());
                    // This fallback row is placed absolutely, so it does not shift the existing
                    // layout of the container.
                    newButtonRow.AbsolutePosition(null, null, 4.pt(), 120.pt());
                    newButtonRow.Add(entityListButton);
                    mainContainer.Add(newButtonRow);
                    Log.Info("[COIExtended] Created new button row for entity list button (fallback)");
                }
            }
            catch (Exception ex)
            {
                Log.Warning($"[COIExtended] Failed to add entity list button: {ex.Message}");
            }
        }

        /// <summary>
        /// Opens the WorldMapEntityListWindow for the current world map.
        /// </summary>
        private static void OpenEntityListWindow(WorldMapWindow worldMapWindow, WorldMapManager mapManager)
        {
            try
            {
                // If window is already open, close it
                if (s_entityListWindow != null && s_entityListWindow.IsOpen)
                {
                    s_entityListWindow.Close();
                    s_entityListWindow = null;
                    return;
                }

                // Create and open the entity list window
                s_entityListWindow = new WorldMapEntityListWindow(mapManager, worldMapWindow);
                s_entityListWindow.OpenIn(worldMapWindow);
                Log.Info("[COIExtended] Opened WorldMapEntityListWindow");
            }
            catch (Exception ex)
            {
                Log.Error($"[COIExtended] Failed to open entity list window: {ex.Message}");
            }
        }

        // Store reference to open entity list window
        private static WorldMapEntityListWindow s_entityListWindow;
    }
}
