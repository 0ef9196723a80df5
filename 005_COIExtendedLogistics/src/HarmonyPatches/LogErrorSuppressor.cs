/*
 * Silences messages sent through Mafi.Log.Error(string) with a Harmony prefix that skips the
 * original method unless a static flag is set. ApplyPatch finds the target method and the prefix
 * by reflection and attaches the prefix only when the target has no Harmony patches yet. The
 * prefix reads the flag on every call, so changing the flag takes effect at once without
 * re-patching.
 */
using HarmonyLib;
using Mafi;
using System;
using System.Reflection;

namespace COIExtended.Logistics.HarmonyPatches
{
    [HarmonyPatch]
    [HarmonyPatchCategory("LogErrorPatch")]
    public class LogErrorSuppressor
    {
        // Static flag you can toggle in code
        public static bool EnableErrorLogging = false;

        // Patch Mafi.Log.Error(string)
        [HarmonyPatch(typeof(Log), "Error", new Type[] { typeof(string) })]
        [HarmonyPrefix]
        public static bool Prefix(string message)
        {
            // Returning true lets Harmony run the original Log.Error, and returning false skips
            // it. With the flag at its default of false, every message is dropped.
            if (EnableErrorLogging)
            {
                // Allow original execution
                return true;
            }
 
            return false;
        }

        public static void ApplyPatch(Harmony harmony)
        {
            MethodInfo target = typeof(Mafi.Log).GetMethod("Error", new Type[] { typeof(string) });
            if (target == null)
            {
                Mafi.Log.Warning("Could not find Mafi.Log.Error(string) method to patch.");
                return;
            }

            MethodInfo prefix = typeof(LogErrorSuppressor).GetMethod(nameof(Prefix));
            if (prefix == null)
            {
                Mafi.Log.Warning("Could not find LogErrorSuppressor.Prefix method for patching.");
                return;
            }

            // Any prefix, postfix or transpiler already on Log.Error, from this class or from
            // anywhere else, makes the method return without patching. This also stops a repeated
            // call from adding the prefix twice.
            var existingPatches = Harmony.GetPatchInfo(target);
            if (existingPatches != null && (existingPatches.Prefixes?.Count > 0 || existingPatches.Postfixes?.Count > 0 || existingPatches.Transpilers?.Count > 0))
            {
                return;
            }

            harmony.Patch(target, prefix: new HarmonyMethod(prefix));
        }
    }
}
