/*
 * Harmony prefix that makes Storage.IsProductSupported report true for every product; the product
 * argument is ignored, and returning false skips the original check.
 */
using HarmonyLib;
using Mafi.Core.Buildings.Storages;
using Mafi.Core.Products;

namespace COIExtended.StoragePlus.Patches {
    [HarmonyPatch]
    [HarmonyPatchCategory("StorageIsProductSupportedPatch")]
    public class StorageIsProductSupportedPatch {
        [HarmonyPatch(typeof(Storage), "IsProductSupported")]
        [HarmonyPrefix]
        public static bool Prefix(Storage __instance, ProductProto product, ref bool __result) {
            __result = true;
            return false;
        }
    }
}
