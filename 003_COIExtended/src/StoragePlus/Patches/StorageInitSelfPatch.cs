/*
 * Harmony prefix that replaces Storage.initSelf: it calls updateProperties, then rescanOutputPorts
 * with true, and returns false so the original initSelf body never runs.
 */
using HarmonyLib;
using COIExtended.StoragePlus.Extensions;
using Mafi.Core.Buildings.Storages;

namespace COIExtended.StoragePlus.Patches {
    [HarmonyPatch]
    [HarmonyPatchCategory("StorageInitSelfPatch")]
    public class StorageInitSelfPatch {
        [HarmonyPatch(typeof(Storage), "initSelf")]
        [HarmonyPrefix]
        public static bool Prefix(Storage __instance) {
            __instance.Call("updateProperties");
            __instance.Call("rescanOutputPorts", true);
            return false;
        }
    }
}
