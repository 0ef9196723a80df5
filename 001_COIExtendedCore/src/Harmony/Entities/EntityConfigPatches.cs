using System;
using System.Linq;
using HarmonyLib;
using Mafi;
using Mafi.Core.Entities;
using Mafi.Core.Factory.Machines;
using Mafi.Core.Maintenance;
using Mafi.Core.Products;

namespace COIExtended.Core.Harmony.Entities
{
    /// <summary>
    /// Harmony patches for storing and restoring entity settings to/from EntityConfigData.
    /// Uses a registry-based approach to allow extensible, per-setting handling.
    /// </summary>
    [HarmonyPatch]
    [HarmonyPatchCategory("ConfigPatches")]
    public static class EntityConfigPatches
    {
        /// <summary>
        /// Prefix for all COI Extended settings in EntityConfigData.
        /// </summary>
        private const string SettingsPrefix = "COIExtended";

        /// <summary>
        /// Postfix for Machine.AddToConfig - stores registered entity settings to EntityConfigData.
        /// </summary>
        [HarmonyPatch(typeof(Machine), "AddToConfig")]
        [HarmonyPostfix]
        public static void MachineAddToConfigPostfix(Machine __instance, EntityConfigData data)
        {
            try
            {
                // This runs after the game's AddToConfig, so the custom keys are added to the data
                // the game has already filled.
                EntityConfigHandlerRegistry.StoreSettings(__instance, data, SettingsPrefix);
                Log.Info($"[EntityConfigPatches] Stored custom settings for machine {__instance.Prototype.Id}.");
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so copying the config still succeeds without
                // the custom settings.
                Log.Error($"[EntityConfigPatches] Failed to store custom settings for machine {__instance.Prototype.Id}: {ex.Message}");
            }
        }

        /// <summary>
        /// Postfix for Machine.ApplyConfig - applies registered entity settings from EntityConfigData.
        /// </summary>
        [HarmonyPatch(typeof(Machine), "ApplyConfig")]
        [HarmonyPostfix]
        public static void MachineApplyConfigPostfix(Machine __instance, EntityConfigData data)
        {
            try
            {
                // This runs after the game's ApplyConfig, so the overclock rate is set once the
                // game's own settings are in place.
                EntityConfigHandlerRegistry.ApplySettings(__instance, data, SettingsPrefix);
                Log.Info($"[EntityConfigPatches] Applied custom settings to machine {__instance.Prototype.Id}.");
            }
            catch (Exception ex)
            {
                Log.Error($"[EntityConfigPatches] Failed to apply custom settings to machine {__instance.Prototype.Id}: {ex.Message}");
            }
        }
    }
}
