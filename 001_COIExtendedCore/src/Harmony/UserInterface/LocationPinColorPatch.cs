using System;
using System.Reflection;
using HarmonyLib;
using Mafi;
using Mafi.Core.World;
using Mafi.Core.World.Entities;
using Mafi.Unity.Ui.World;

namespace COIExtended.Core.Harmony.UserInterface;

/// <summary>
/// Harmony patch to change the color of location pins on the world map.
/// Mines owned by the player whose QuantityAvailable is zero or negative
/// will have their pins displayed in gray.
/// 
/// This approach works by adding a postfix to setLocationColor that checks if the location
/// is a mine and has depleted resources, then overrides the color.
/// </summary>
[HarmonyPatch]
[HarmonyPatchCategory("LocationPinColorPatch")]
public static class LocationPinColorPatch
{
    // Gray colors for depleted mines (owned mines with quantity <= 0)
    private static readonly ColorRgba DEPLETED_GRAY_COLOR = new ColorRgba(0x696969FFu);
    /// <summary>
    /// The hover colour is lighter than the normal grey, so hovering is still visible on a depleted
    /// mine.
    /// </summary>
    private static readonly ColorRgba DEPLETED_GRAY_HOVER_COLOR = new ColorRgba(0x808080FFu);
    
    /// <summary>
    /// Custom TargetMethod to dynamically find the setLocationColor method
    /// </summary>
    [HarmonyTargetMethod]
    public static MethodBase TargetMethod()
    {
        // Find the nested class MapView.LocationPin
        var mapViewType = AccessTools.Inner(typeof(WorldMapWindow), "MapView");
        if (mapViewType == null)
        {
            Log.Warning("[LocationPinColorPatch] Could not find MapView nested type");
            // Returning null tells Harmony there is no target, so a missing type is logged instead
            // of stopping the load.
            return null;
        }

        var locationPinType = AccessTools.Inner(mapViewType, "LocationPin");
        if (locationPinType == null)
        {
            Log.Warning("[LocationPinColorPatch] Could not find LocationPin nested type");
            return null;
        }

        var method = AccessTools.Method(locationPinType, "setLocationColor");
        if (method == null)
        {
            Log.Warning("[LocationPinColorPatch] Could not find setLocationColor method");
            return null;
        }

        Log.Info($"[LocationPinColorPatch] Successfully found target method: {method.Name}");
        return method;
    }

    /// <summary>
    /// Postfix patch to modify location pin color after the base game sets it
    /// This checks if the color should be overridden for depleted mines
    /// </summary>
    [HarmonyPostfix]
    public static void SetLocationColorPostfix(
        object __instance,
        WorldMapLocationState state,
        bool hasEnemy,
        bool isOwnedByPlayer,
        bool isEnemyKnown,
        bool hasEntity)
    {
        try
        {
            // Get the Location property
            var pinType = __instance.GetType();
            var locationProperty = pinType.GetProperty("Location", BindingFlags.Public | BindingFlags.Instance);
            if (locationProperty == null)
                return;

            // The pin is passed as object because its type is nested and not public. Its members
            // are reached through reflection.
            WorldMapLocation location = locationProperty.GetValue(__instance) as WorldMapLocation;
            if (location == null)
                return;

            // Check if the location has an entity
            if (!location.Entity.HasValue)
                return;
                
            // Check if it's a mine
            var mineEntity = location.Entity.Value as WorldMapMine;
            if (mineEntity != null)
            {
                // Check if the mine is depleted (quantity <= 0)
                // Determine if we should override the color for depleted mines
                bool isDepleted = mineEntity.QuantityAvailable.HasValue && mineEntity.QuantityAvailable.Value.IsNotPositive;
                // Only mines the player owns turn grey. Other depleted mines keep the game's
                // colour.
                if (isDepleted && isOwnedByPlayer)
                {
                    // Use reflection to access the private colors
                    var colorField = pinType.GetField("m_markerColor", BindingFlags.NonPublic | BindingFlags.Instance);
                    var hoverColorField = pinType.GetField("m_markerHoverColor", BindingFlags.NonPublic | BindingFlags.Instance);

                    if (colorField != null && hoverColorField != null)
                    {
                        colorField.SetValue(__instance, DEPLETED_GRAY_COLOR);
                        hoverColorField.SetValue(__instance, DEPLETED_GRAY_HOVER_COLOR);

                        // Now update the marker colors to the new gray colors
                        var updateScaleMethod = pinType.GetMethod("updateScaleAndColor", BindingFlags.NonPublic | BindingFlags.Instance);
                        // Setting the fields alone does not repaint the marker. This call applies
                        // the new colours.
                        updateScaleMethod?.Invoke(__instance, null);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Log.Warning($"[LocationPinColorPatch] Failed to apply depleted mine color: {ex.Message}");
        }
    }
}
